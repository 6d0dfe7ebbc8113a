/*
 * Holds a quality level fixed at construction and maps it to a localized label from the resource
 * strings each time DisplayName is read.
 */
using WPFElementsRes.Properties;

namespace WPFPropertiesPanel.BackgroundRemoval;

public class AlphaMask
{
    public AlphaMask(QualityLevel quality)
    {
        Quality = quality;
    }

    public QualityLevel Quality { get; }

    public string DisplayName
    {
        get => ToDisplayName();
    }

    private string ToDisplayName()
    {
        // Any level outside the three listed cases yields an empty label rather than throwing.
        return Quality switch
        {
            QualityLevel.Accurate => Resources.IDS_BackgroundRemoval_Properties_Quality_Accurate,
            QualityLevel.Balanced => Resources.IDS_BackgroundRemoval_Properties_Quality_Balanced,
            QualityLevel.Fast => Resources.IDS_BackgroundRemoval_Properties_Quality_Fast,
            _ => string.Empty,
        };
    }
}
