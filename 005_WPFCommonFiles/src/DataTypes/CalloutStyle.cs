namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// All is a filter value, not a style a callout can have.
    /// </summary>
    public enum CalloutStyle
    {
        Abstract,
        Basic,
        Bold,
        Modern,
        Urban,
        User,  // Used for custom styles (un-catalogged)
        All
    }
}
