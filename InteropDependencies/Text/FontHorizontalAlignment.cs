namespace InteropDependencies.Text
{
    /// <summary>
    /// The horizontal alignment of an annotation's text.
    /// </summary>
    public enum FontHorizontalAlignment
    {
        DefaultAlignment,
        LeftAlignment,
        CenterAlignment,
        RightAlignment
    }
}
