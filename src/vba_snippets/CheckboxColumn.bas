' Tick-Box Cells
Public Sub Demo_CheckboxColumn(Grid As Object)
    Grid.SetColumnType 5, 6   ' Paid as tick-boxes; CheckboxToggle fires on each click
End Sub
