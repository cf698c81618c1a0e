' Live Ticking Values
Public Sub Demo_RealTimeData(Grid As Object, Orders As Variant)
    Dim i As Long, r As Long, price As Double
    For i = 1 To 5   ' called every half second
        r = Int(Rnd * (UBound(Orders, 1) + 1))
        price = Orders(r, 5) * (0.95 + Rnd * 0.1)
        Grid.SetCellValue r, 5, price                 ' Unit Price
        Grid.SetCellValue r, 6, price * Orders(r, 4)  ' Total; the colour rules re-apply
    Next
End Sub
