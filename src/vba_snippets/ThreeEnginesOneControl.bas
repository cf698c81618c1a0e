' One Grid, Three Engines
Public Sub Demo_ThreeEnginesOneControl(Grid As Object)
    Grid.DataMode = Choose(Grid.DataMode + 1, 2, 0, 1)   ' Embedded (0) -> Turbo (2) -> Virtual (1)
    Debug.Print Grid.GetPaintMetrics
End Sub
