' Restore a Turbo View and Its Selection
Public Sub Demo_ViewStateRoundTrip(Grid As Object)
    Dim view As String
    Grid.DataMode = 2             ' Turbo engine
    view = Grid.GetViewState      ' sort, scroll and the five picked records
    Grid.SetViewState view        ' after a reload: the same view and records back
End Sub
