' What Each Engine Refuses, By Design
Public Sub Demo_HonestLimits(Grid As Object)
    Dim mode As Variant
    On Error Resume Next
    For Each mode In Array(0, 2, 1)   ' Embedded, Turbo, Virtual
        Grid.DataMode = mode
        Err.Clear
        Grid.SetCellValue Grid.RowCount, 0, "x"   ' a row past the end: refused on purpose
        Debug.Print "DataMode " & mode & ": error " & Err.Number & " " & Err.Description
    Next
End Sub
