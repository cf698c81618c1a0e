' Colour Cells by Rule
Public Sub Demo_ConditionalFormat(Grid As Object)
    Grid.AddFormatRule 6, ">", 5000, vbGreen                   ' Total over 5,000
    Grid.AddFormatRule 6, "<", 300, vbRed                      ' Total under 300
    Grid.AddFormatRule 8, "=", "Cancelled", RGB(160, 160, 160)  ' cancelled orders grey
End Sub
