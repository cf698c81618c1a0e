' Select Several Rows
Public Sub Demo_MultipleRowSelection(Grid As Object)
    Dim r As Variant
    For Each r In Grid.GetSelectedRows   ' the selected row indexes
        Debug.Print r
    Next
End Sub
