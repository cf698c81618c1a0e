' Built-In Themes and Your Own Colours
Public Sub Demo_ThemeGallery(Grid As Object)
    Grid.Theme = 1   ' built-in: 0 Light, 1 Dark, 2 Excel-Classic, 3 High-Contrast
    Grid.ApplyThemeJson "{""HeaderBack"":""#0B4F6C"",""RowBack"":""#E6F4F8""}"   ' your own colours, repainted in place
End Sub
