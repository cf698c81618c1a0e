' Calculated Column (Qty x Price)
Public Sub Demo_UnboundColumns(Grid As Object, Orders As Variant)
    Dim r As Long
    Grid.LoadFromArray Orders   ' Order #, Product, Qty, Unit Price
    Grid.AddColumn "Total"
    For r = LBound(Orders, 1) To UBound(Orders, 1)
        Grid.SetCellValue r, 4, Orders(r, 2) * Orders(r, 3)   ' Qty x Unit Price
    Next
End Sub
