/*
 * Four caption modes with implicit values 0 to 3, Normal first.
 */
namespace WPFCamtasia.ViewModel
{
    public enum CaptionMode
    {
        Normal,
        Simple,
        Disabled,
        Highlighting
    }
}
