/*
 * Holds the editable name and note of placeholder media, a multiple-selection flag, and an
 * UpdateUI refresh.
 */
namespace WPFPropertiesPanel.PlaceholderMedia
{
    public interface IPlaceholderMediaPropertiesViewModel
    {
        bool MultipleSelected { get; set; }
        string Name { get; set; }
        string Note { get; set; }

        void UpdateUI();
    }
}
