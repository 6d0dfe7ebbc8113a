namespace InteropDependencies.Text
{
    /// <summary>
    /// The vertical alignment of an annotation's text.
    /// </summary>
    public enum FontVerticalAlignment
    {
        DefaultAlignment,
        TopAlignment,
        MiddleAlignment,
        BottomAlignment
    }
}
