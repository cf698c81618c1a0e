' Watch the Fetch Engine Work
Public Sub Demo_LiveDiagnostics(Grid As Object)
    Debug.Print Grid.GetVirtualDiagnostics   ' requests issued, rows supplied, cache hits
End Sub
