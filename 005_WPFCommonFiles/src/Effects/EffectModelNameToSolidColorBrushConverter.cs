/*
 * Picks a brush resource that colours an effect by its model name and category. `values` must
 * hold, in order, the model name, the category string and the `FrameworkElement` whose resources
 * are searched. A match on a specific name wins over a match on the category. If neither matches,
 * the converter uses "EffectUnsupportedBrush".
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace WPFCommonFiles.Effects;

public class EffectModelNameToSolidColorBrushConverter : IMultiValueConverter
{
    /// <summary>
    /// Overrides by name come before the category. "Hot Spot" and "Clip Speed" are filed under
    /// visual effects, so without this step they would get `EffectVisualBrush`.
    /// </summary>
    private string GetEffectBrushNameFromEffectName(string effectName)
    {
        return effectName switch
        {
            "Clip Speed" => "EffectClipSpeedBrush",
            "Hot Spot" => "EffectHotSpotBrush",
            "CursorPath" => "EffectCursorBrush",
            _ => string.Empty
        };
    }

    private string GetEffectBrushNameFromEffectCategory(string effectCategory)
    {
        return effectCategory switch
        {
            "categoryVisualEffects" => "EffectVisualBrush",
            "categoryAudioEffects" => "EffectAudioBrush",
            "categoryBehaviors" => "BehaviorsBrush",
            "categoryCursorEffects" => "EffectCursorBrush",
            "caption" => "CaptionsBrush",
            _ => string.Empty
        };
    }
    #region IMultiValueConverter interface implementation
    /// <summary>
    /// For example, ("Hot Spot", visual) gives `EffectHotSpotBrush`, ("Glow", visual) gives
    /// `EffectVisualBrush`, and ("X", "other") gives the unsupported brush. A null string falls to
    /// the `_` case and is treated as no match. `FindResource` throws when it cannot find the key.
    /// </summary>
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        var modelName = (string)values[0];
        var effectCategory = (string)values[1];
        var targetElement = (FrameworkElement)values[2];
        string resourceName = GetEffectBrushNameFromEffectName(modelName);
        if (string.IsNullOrEmpty(resourceName))
        {
            resourceName = GetEffectBrushNameFromEffectCategory(effectCategory);
        }

        return targetElement.FindResource(!string.IsNullOrEmpty(resourceName) ? resourceName : "EffectUnsupportedBrush");
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
#endregion
}
