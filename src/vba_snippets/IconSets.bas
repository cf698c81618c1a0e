' Icons Beside Cell Values
Public Sub Demo_IconSets(Grid As Object)
    Grid.SetColumnIconMap 9, "Up", "icons\up.png"   ' Trend column: each icon loaded from disk once
    Grid.SetColumnIconMap 9, "Flat", "icons\flat.png"
    Grid.SetColumnIconMap 9, "Down", "icons\down.png"
End Sub
