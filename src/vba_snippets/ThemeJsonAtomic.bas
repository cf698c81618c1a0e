' A Bad Theme Changes Nothing
Public Sub Demo_ThemeJsonAtomic(Grid As Object)
    Dim before As String
    Grid.ApplyThemeJson "{""HeaderBack"":""#1F4E79"",""RowBack"":""#FFFFFF""}"   ' applies
    before = Grid.GetCurrentThemeJson
    On Error Resume Next
    Grid.ApplyThemeJson "{""HeaderBack"":""#000000"",""RowBakc"":""#FF0000""}"   ' one misspelled role: refused by name
    Debug.Print Err.Description, Grid.GetCurrentThemeJson = before   ' True: nothing changed
End Sub
