/*
 * Picks a brush resource for an effect in a multi-binding. It checks the effect name first for a
 * few specific effects, then the category, and resolves the chosen key through FindResource on the
 * bound element, falling back to "EffectUnsupportedBrush". Conversion works in one direction only.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace WPFCommonFiles.Effects
{
    public class EffectTypeToSolidColorBrushConverter : IMultiValueConverter
    {
        private string GetEffectBrushNameFromEffectName(string effectName)
        {
            switch (effectName)
            {
                case "Clip Speed": return "EffectClipSpeedBrush";
                case "Hot Spot": return "EffectHotSpotBrush";
                case "CursorPath": return "EffectCursorBrush";
                default: return string.Empty;
            }
        }

        private string GetEffectBrushNameFromEffectCategory(string effectCategory)
        {
            switch (effectCategory)
            {
                case "categoryVisualEffects": return "EffectVisualBrush";
                case "categoryAudioEffects": return "EffectAudioBrush";
                case "categoryBehaviors": return "BehaviorsBrush";
                case "categoryCursorEffects": return "EffectCursorBrush";
                default: return string.Empty;
            }
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Expects three bound values in this order: name, category and a FrameworkElement.
            // Fewer values, or a value of another type, throws.
            string effectName = (string)values[0];
            string effectCategory = (string)values[1];
            var frameworkElement = (FrameworkElement)values[2];

            string brushResourceName = GetEffectBrushNameFromEffectName(effectName);

            // Example: the name "Hot Spot" gives "EffectHotSpotBrush" whatever the category, while
            // an unlisted name with "categoryAudioEffects" gives "EffectAudioBrush".
            if (string.IsNullOrEmpty(brushResourceName))
            {
                brushResourceName = GetEffectBrushNameFromEffectCategory(effectCategory);
            }

            // FindResource searches up from this element and throws if the key is not found.
            return frameworkElement.FindResource(!string.IsNullOrEmpty(brushResourceName)
                ? brushResourceName
                : "EffectUnsupportedBrush");
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
