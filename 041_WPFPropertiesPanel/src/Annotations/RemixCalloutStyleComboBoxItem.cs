/*
 * Pairs a callout fill style value with the text a combo box shows.
 */
namespace WPFPropertiesPanel.Annotations
{
    public class RemixCalloutStyleComboBoxItem
    {
        public WPFCommonFiles.DataTypes.RemixCalloutFillStyle Style { get; set; }
        public string DisplayString { get; set; }
    }
}
