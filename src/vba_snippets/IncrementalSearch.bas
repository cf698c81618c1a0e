' Type-Ahead Jump to a Row
Public Sub Demo_IncrementalSearch(Grid As Object)
    Grid.MatchEntry = 1   ' 1: keystrokes accumulate into a prefix, 0: only the last key counts
End Sub
