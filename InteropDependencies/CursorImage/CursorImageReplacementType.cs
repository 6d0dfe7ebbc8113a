namespace InteropDependencies.CursorImage
{
    /// <summary>
    /// Which cursor images a replacement changes, in the order the replacement choices are listed.
    /// </summary>
    public enum CursorImageReplacementType
    {
        CursorImageReplaceAssociated,
        Individual,
        Blank
    }
}
