' Heat-Coloured Column
Public Sub Demo_ColorScaleHeatmap(Grid As Object)
    Grid.SetColumnHeatmap 6, vbRed, vbYellow, vbGreen   ' Total shaded from low to high
End Sub
