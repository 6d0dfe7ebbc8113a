/*
 * Holds the selected library name, an asset sort value and whether sorting is reversed.
 */
namespace WPFCommonFiles.DataTypes
{
    public class LibraryConfig
    {
        public string SelectedLibrary { get; set; } = string.Empty;
        public int AssetSort { get; set; }
        public bool SortIsReversed { get; set; }
    }
}
