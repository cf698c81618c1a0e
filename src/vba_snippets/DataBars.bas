' Bars Inside Cells
Public Sub Demo_DataBars(Grid As Object)
    Grid.SetColumnDataBar 6, RGB(61, 122, 224)   ' a bar behind each Total, proportional to its value
End Sub
