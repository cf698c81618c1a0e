' Undo and Redo in One Step
Public Sub Demo_UndoRedo(Grid As Object)
    Grid.BeginUndoGroup
    Grid.SetCellValue 0, 4, 12          ' Qty
    Grid.SetCellValue 0, 5, 0.1         ' Discount
    Grid.SetCellValue 0, 8, "On Hold"   ' Status
    Grid.EndUndoGroup
    Grid.Undo   ' reverts all three together
    Grid.Redo   ' restores them
End Sub
