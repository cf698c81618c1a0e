' Style the Expand Arrows
Public Sub Demo_TreeExpanderStyles(Grid As Object)
    Grid.TreeExpanderStyle = (Grid.TreeExpanderStyle + 1) Mod 3   ' next style: 1 is the chevron
End Sub
