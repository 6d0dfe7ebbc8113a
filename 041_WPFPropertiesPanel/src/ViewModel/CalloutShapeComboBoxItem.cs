/*
 * Holds one callout shape choice; for type "remix" the file name takes the shape value instead of
 * fileName.
 */
namespace WPFPropertiesPanel.ViewModel;

public class CalloutShapeComboBoxItem(string fileName, string shape, string type)
{
    public string CalloutShape { get; set; } = shape;
    public string? CalloutFileName { get; set; } = type == "remix" ? shape : fileName;
    public string Type { get; set; } = type;
}
