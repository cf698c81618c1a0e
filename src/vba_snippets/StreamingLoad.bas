' Append Rows in Chunks (Streaming)
Public Sub Demo_StreamingLoad(Grid As Object, Chunks As Variant)
    Dim i As Long
    Grid.BeginStreaming
    For i = 0 To 9
        Grid.AppendRows Chunks(i)   ' 2,000 orders each
    Next
    Grid.EndStreaming   ' one repaint at the end
End Sub
