' Right-Click Menu, Ready Made
Public Sub Demo_BuiltInContextMenu(Grid As Object)
    Grid.ShowBuiltinContextMenu = True   ' copy, paste, delete rows and more on right-click
End Sub
