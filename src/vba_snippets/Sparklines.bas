' Trend Line Inside Each Row
Public Sub Demo_Sparklines(Grid As Object, WeeklySales As Variant)
    Dim r As Long
    For r = 0 To 59   ' 60 customer rows
        Grid.SetSparklineDataCSV r, 1, WeeklySales(r)   ' 8 weeks, e.g. "12,15,11,18,20,17,22,25"
    Next
End Sub
