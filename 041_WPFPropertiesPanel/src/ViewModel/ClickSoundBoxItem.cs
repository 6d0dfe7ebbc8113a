/*
 * Pairs a click sound type value with its display string.
 */
using WPFCommonFiles.DataTypes;

namespace WPFPropertiesPanel.ViewModel
{
    public struct ClickSoundBoxItem
    {
        public ClickSoundType enumVal { get; set; }

        public string stringVal { get; set; }
    }
}
