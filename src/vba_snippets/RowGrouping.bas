' Group Rows by Region
Public Sub Demo_RowGrouping(Grid As Object)
    Grid.GroupByColumn 3   ' Region: North, South, East and West
End Sub
