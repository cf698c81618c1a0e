' Progress Bar Cells
Public Sub Demo_ProgressColumns(Grid As Object)
    Grid.SetColumnType 9, 7   ' Fulfilment 0-100 as an in-cell progress bar
End Sub
