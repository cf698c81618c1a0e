' Auto-Detect Columns From Data
Public Sub Demo_SmartColumnsGeneration(Grid As Object, Orders As Variant)
    Grid.AutoDetectColumns Orders   ' row 0 holds the header text; each column's type is inferred from the data
End Sub
