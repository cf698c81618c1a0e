' Tick-List Filter in the Header
Public Sub Demo_ExcelStyleFilter(Grid As Object)
    Grid.SetColumnValueListFilter 3, Array("West")   ' Region = West ticked: about 250 of 1,000 orders show
End Sub
