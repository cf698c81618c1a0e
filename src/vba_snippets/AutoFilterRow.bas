' Type-to-Filter Row
Public Sub Demo_AutoFilterRow(Grid As Object)
    Grid.ShowAutoFilterRow = True   ' type "oak" in the Customer box and the rows narrow as you type
End Sub
