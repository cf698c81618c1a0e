' Ctrl+C to Excel, Ctrl+V Back
Public Sub Demo_CopyPasteClipboard(Grid As Object)
    Grid.CopyWithHeaders = True   ' Ctrl+C adds a header line for Excel; False copies data only
End Sub
