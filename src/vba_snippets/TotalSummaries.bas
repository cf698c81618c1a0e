' Footer Totals Row
Public Sub Demo_TotalSummaries(Grid As Object)
    Grid.SetColumnAggregate 6, "Sum"     ' Sum of Total, shown as currency
    Grid.SetColumnAggregate 0, "Count"   ' Count of orders
    Grid.ShowAggregateRow = True         ' the footer follows every filter
End Sub
