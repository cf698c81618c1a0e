' Grouped Column Headers
Public Sub Demo_BandedView(Grid As Object)
    Grid.AddColumnGroup "Customer", 0, 1        ' title, first column, last column
    Grid.AddColumnGroup "Order Details", 2, 6
    Grid.AddColumnGroup "Fulfilment", 7, 8
End Sub
