' Dropdown and Calendar Editors
Public Sub Demo_CellEditors(Grid As Object)
    Grid.SetColumnDropdownItems 2, Array("Open", "In Progress", "Done")   ' Status: locked pick-list
    Grid.SetColumnDropdownItems 3, Array("Low", "Medium", "High")         ' Priority
    Grid.SetColumnType 4, 4   ' Due Date: a date column edits with a calendar popup
End Sub
