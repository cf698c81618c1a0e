' Country Flags in Cells and Dropdowns
Public Sub Demo_Countries(Grid As Object, Countries As Variant)
    Grid.LoadFromArray Countries   ' 50 countries, each flag drawn beside its name
    Grid.SetColumnDropdownIcons 0, "flags"   ' the Country dropdown lists every country with its flag
End Sub
