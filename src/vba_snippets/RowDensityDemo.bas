' Compact, Normal or Comfortable Rows
Public Sub Demo_RowDensityDemo(Grid As Object)
    Grid.RowDensity = 0   ' 0 Compact, 1 Normal, 2 Comfortable
End Sub
