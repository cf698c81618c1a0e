' Sort by Two Columns at Once
Public Sub Demo_Sorting(Grid As Object)
    Grid.SortMulti Array(3, 6), Array(True, False)   ' Region A-Z, then Total largest first
End Sub
