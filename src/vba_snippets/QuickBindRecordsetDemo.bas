' One Call From a Recordset
Public Sub Demo_QuickBindRecordsetDemo(Grid As Object, Rs As Object)
    Grid.QuickBindRecordset Rs   ' a live ADO Recordset of 300 orders
End Sub
