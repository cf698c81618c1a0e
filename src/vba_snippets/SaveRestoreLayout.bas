' Remember the User's Layout
Public Sub Demo_SaveRestoreLayout(Grid As Object)
    Dim layout As String
    layout = Grid.GetGridState   ' sort, frozen columns and widths
    Grid.SetGridState layout     ' puts it all back
End Sub
