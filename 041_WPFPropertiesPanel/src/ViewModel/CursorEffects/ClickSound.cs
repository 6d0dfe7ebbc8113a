/*
 * Holds a ClickSoundType fixed at construction and maps it through two parallel switches: one
 * gives a localized display name from the resource class, the other gives a sound file name
 * constant. Any enum value other than the two handled cases yields an empty string for both, so
 * adding a new type means extending both switches.
 */
namespace WPFPropertiesPanel.ViewModel.CursorEffects
{
    public class ClickSound
    {
        private const string MouseClickSoundFileName = "mouse_click_single.wav";
        private const string LaptopClickSoundFileName = "laptop_click_single.wav";

        private readonly ClickSoundType _clickSoundType;

        public ClickSound(ClickSoundType clickSoundType)
        {
            _clickSoundType = clickSoundType;
        }

        /// <summary>
        /// Computed on every read rather than cached, so the resource lookup runs each time the
        /// property is accessed.
        /// </summary>
        public string DisplayName => ToDisplayName();

        public string FileName => ToFileName();

        private string ToDisplayName()
        {
            switch (_clickSoundType)
            {
                case ClickSoundType.MouseClick:
                    return WPFElementsRes.Properties.Resources.IDS_Click_Mouse;
                case ClickSoundType.LaptopClick:
                    return WPFElementsRes.Properties.Resources.IDS_Click_Laptop;
                default:
                    return string.Empty;
            }
        }

        private string ToFileName()
        {
            switch (_clickSoundType)
            {
                case ClickSoundType.MouseClick:
                    return MouseClickSoundFileName;
                case ClickSoundType.LaptopClick:
                    return LaptopClickSoundFileName;
                default:
                    return string.Empty;
            }
        }
    }
}
