/*
 * Declares an editable note on placeholder media and whether one exists.
 */
namespace WPFTimeline.ViewModel.PlaceholderMedia
{
    public interface IPlaceholderMediaPropertiesViewModel
    {
        string Note { get; set; }
        bool HasNote { get; }
    }
}
