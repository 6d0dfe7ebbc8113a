namespace InteropDependencies.Annotations
{
    /// <summary>
    /// The color properties of an annotation that can be changed one at a time.
    /// </summary>
    public enum CalloutPropertyType
    {
        FillColor,
        FillColorKey,
        BorderColor,
        BorderColorKey,
        StrokeColor,
        Body
    }
}
