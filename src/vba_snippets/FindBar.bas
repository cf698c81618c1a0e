' Built-In Find Bar
Public Sub Demo_FindBar(Grid As Object)
    Grid.ShowFindBar   ' the same bar as the Open Find Bar button: type, then Next / Prev
End Sub
