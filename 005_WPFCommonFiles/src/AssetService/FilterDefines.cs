namespace WPFCommonFiles.AssetService
{
    /// <summary>
    /// The asset-service category names a search filters on.
    /// </summary>
    public static class FilterDefines
    {
        public static string[] AllCategories => new[] { "Title", "MotionGraphic", "Animation", "Effect", "Footage", "MotionBackground", "Photo", "Music", "SoundEffect" };

        /// <summary>
        /// What a new search filters on.
        /// </summary>
        public static string[] DefaultCategories => AllCategories;
    }
}
