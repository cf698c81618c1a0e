' Status Badges in a Column
Public Sub Demo_StatusBadges(Grid As Object)
    Grid.SetColumnRenderer 8, 6   ' Status drawn as rounded badges
    Grid.SetColumnPillMap 8, "Delivered", "Status_Good"
    Grid.SetColumnPillMap 8, "On Hold", "Status_Warning"
    Grid.SetColumnPillMap 8, "Cancelled", "Status_Bad"
    Grid.SetColumnPillMap 8, "New", "Status_Neutral"
    Grid.SetColumnPillMap 8, "Shipped", "Status_Neutral"
End Sub
