using System.Drawing;

namespace CamtasiaRecorder.Screen
{
    /// <summary>
    /// The outcome of a custom region selection: whether a region was chosen and, if so, the
    /// region in screen pixels.
    /// </summary>
    public class RegionCustomSelectionResult
    {
        public RegionCustomSelectionResult(bool isSelected, Rectangle selectedRegion)
        {
            IsSelected = isSelected;
            SelectedRegion = selectedRegion;
        }

        /// <summary>
        /// False when the user cancelled the selection.
        /// </summary>
        public bool IsSelected { get; }

        public Rectangle SelectedRegion { get; }
    }
}
