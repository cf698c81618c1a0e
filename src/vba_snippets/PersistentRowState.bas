' Greyed-Out (Disabled) Rows
Public Sub Demo_PersistentRowState(Grid As Object, Orders As Variant)
    Dim r As Long
    For r = LBound(Orders, 1) To UBound(Orders, 1)
        If Orders(r, 8) = "Cancelled" Then Grid.SetRowEnabled r, False   ' greyed out until ClearAllRowStates
    Next
End Sub
