' Show / Hide Columns
Public Sub Demo_ColumnChooser(Grid As Object)
    Grid.SetColumnVisible 5, False   ' hide Unit Price
    Grid.SetColumnVisible 5, True    ' and bring it back
End Sub
