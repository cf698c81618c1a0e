' JSON Helper: Read JSON Without a Grid
Public Sub Demo_JsonHelperModule(Grid As Object, JsonText As String)
    Dim helper As New LiteGridTurboHelper
    Grid.LoadFromJson JsonText   ' 60 orders
    Debug.Print helper.GetValue(JsonText, "[0].Customer")   ' no grid needed
    JsonText = helper.SetValue(JsonText, "[0].Status", "Shipped")
End Sub
