' Export to CSV, JSON and Excel
Public Sub Demo_PrintExport(Grid As Object)
    Grid.ExportToCSV Environ("TEMP") & "\orders.csv"
    Grid.ExportToJSON Environ("TEMP") & "\orders.json"
    Grid.ExportToXLSX Environ("TEMP") & "\orders.xlsx"
End Sub
