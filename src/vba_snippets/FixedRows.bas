' Frozen Rows
Public Sub Demo_FixedRows(Grid As Object)
    Grid.SetFrozenRows 2   ' the first two orders stay pinned at the top
End Sub
