' Drag a Header to Move a Column
Public Sub Demo_ColumnReordering(Grid As Object)
    Grid.AllowColumnReorder = True   ' drag a header left or right to move its column
End Sub
