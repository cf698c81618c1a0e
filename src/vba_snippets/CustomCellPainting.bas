' Paint a Cell From Your Own Code
Private Sub Grid_BeforeCellPaint(ByVal Row As Long, ByVal Col As Long, ByVal Value As Variant, ForeColor As Long)
    If Col = 5 And Value < 0 Then ForeColor = vbRed   ' every negative Balance; the grid draws the rest
End Sub
