' Named Filters You Can Recall
Public Sub Demo_SavedFilterPresets(Grid As Object)
    Grid.SetColumnValueListFilter 8, Array("Shipped")   ' Status = Shipped
    Grid.SaveFilterPreset "Shipped Only"
    Grid.LoadFilterPreset "Shipped Only"   ' recalls it after the filter was cleared
End Sub
