' 2 Million Rows On Demand (Virtual Mode)
Public Sub Demo_InfiniteScrollVirtual(Grid As Object)
    Grid.DataMode = 1                   ' virtual: the grid holds no rows
    Grid.SetVirtualRowCount 2000000     ' each NeedRows event is answered with SupplyRequestedRows
End Sub
