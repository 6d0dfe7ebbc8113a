using System.Windows;

namespace InteropDependencies.Media
{
    /// <summary>
    /// A team library asset being dragged: what its placeholder shows, and the file and hash used to
    /// fetch the asset.
    /// </summary>
    public class TeamAssetDragData
    {
        public string ItemName { get; set; }

        public string Identifier { get; set; }

        public double PlaceholderDurationInSeconds { get; set; }

        public Size Dimensions { get; set; }

        public string Hash { get; set; }

        public string FilePath { get; set; }
    }
}
