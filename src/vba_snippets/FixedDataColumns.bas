' Frozen Columns
Public Sub Demo_FixedDataColumns(Grid As Object)
    Grid.SetFrozenColumns 2   ' Order # and Customer stay pinned
End Sub
