' Load 1,000 Rows From an Array
Public Sub Demo_StandardTableView(Grid As Object, Orders As Variant)
    Grid.LoadFromArray Orders   ' 1,000 customer orders in one 2-D array: types, currency and dates come through
End Sub
