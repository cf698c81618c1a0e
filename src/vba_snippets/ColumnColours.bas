' Colour a Whole Column
Public Sub Demo_ColumnColours(Grid As Object)
    Grid.SetColumnBackColor 6, RGB(226, 239, 218)   ' Total: tinted background
    Grid.SetColumnForeColor 6, RGB(56, 87, 35)      ' and darker text
    Grid.SetColumnForeColor 3, RGB(31, 78, 121)     ' Region: text colour only
End Sub
