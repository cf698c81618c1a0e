' Select a Block of Cells
Public Sub Demo_MultipleCellSelection(Grid As Object)
    Grid.SelectBlock 2, 1, 6, 4   ' rows 2-6, columns 1-4; Ctrl+C copies just those cells
End Sub
