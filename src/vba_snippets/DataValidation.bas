' Reject Bad Input on Enter
Public Sub Demo_DataValidation(Grid As Object)
    Grid.AddValidationRule 1, "required"                                        ' Customer
    Grid.AddValidationRule 4, "range", 1, 100                                   ' Qty
    Grid.AddValidationRule 8, "list", "New,Shipped,Delivered,On Hold,Cancelled"  ' Status
End Sub
