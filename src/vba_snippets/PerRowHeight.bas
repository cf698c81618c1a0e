' Taller Rows Where You Need Them
Public Sub Demo_PerRowHeight(Grid As Object, Orders As Variant)
    Dim r As Long
    For r = LBound(Orders, 1) To UBound(Orders, 1)
        If Orders(r, 8) = "On Hold" Then Grid.SetRowHeight r, 36   ' the height follows the record through sorting
    Next
End Sub
