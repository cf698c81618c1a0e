' 500,000 Rows in the Turbo Engine
Public Sub Demo_LargeDataTurbo(Grid As Object, Orders As Variant)
    Grid.DataMode = 2             ' the Turbo column-store engine
    Grid.LoadFromArray Orders     ' 500,000 orders, the same call as for 500
End Sub
