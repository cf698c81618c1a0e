' Which Records Did the User Change?
Public Sub Demo_ChangeTracking(Grid As Object)
    Dim orderNo As Variant
    For Each orderNo In Grid.GetChangedRows   ' records by order number, not by row position
        Debug.Print orderNo
    Next
End Sub
