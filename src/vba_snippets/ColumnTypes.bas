' Typed Columns: Dates, Money, Ticks, Stars
Public Sub Demo_ColumnTypes(Grid As Object, Products As Variant)
    Dim col As Long
    Grid.LoadFromArray Products   ' 60 product rows
    For col = 0 To 8   ' 1 text, 2 whole number, 3 decimal, 4 date, 5 yes/no, 6 tick-box, 7 progress bar, 8 currency, 9 star rating
        Grid.SetColumnType col, col + 1
    Next
End Sub
