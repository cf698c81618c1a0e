' Tree Rows (Parent / Child)
Public Sub Demo_TreeListView(Grid As Object, Offices As Variant)
    Dim r As Long
    For r = LBound(Offices, 1) To UBound(Offices, 1)
        Grid.SetTreeParent r, Offices(r, 0)   ' column 0 holds the parent row, -1 for a region
    Next
End Sub
