/*
 * Holds the color picker's open state and returns focus when in editing mode.
 */
namespace WPFCommonFiles.ViewModel
{
    public interface IColorPickerStateViewModel
    {
        bool IsColorPickerOpen { get; set; }

        void GiveFocusBackIfInEditingMode();
    }
}
