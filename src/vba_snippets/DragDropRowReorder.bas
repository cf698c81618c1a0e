' Drag a Row to Reorder (Alt + Drag)
Public Sub Demo_DragDropRowReorder(Grid As Object)
    Grid.AllowRowReorder = True   ' hold Alt and drag a row number to change the route
End Sub
