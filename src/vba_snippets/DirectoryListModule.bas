' A Real Folder as a Tree
Public Sub Demo_DirectoryListModule(Grid As Object, FolderPath As String)
    Grid.LoadDirectoryTree FolderPath   ' one level; a subfolder loads the first time you expand it
End Sub
