/*
 * Maps a user preset's effect-category string to the ToolMode that shows it. The converter is
 * one-way.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using InteropDependencies;

namespace WPFCamtasia.Converters
{
    public class UserPresetEffectCategoryToToolModeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Matching is exact and case-sensitive, and "caption" is singular. A null value falls
            // to Automatic. A non-string value throws InvalidCastException.
            switch ((string)value)
            {
                case "categoryVisualEffects":
                    return ToolMode.VisualEffects;
                case "categoryCursorEffects":
                    return ToolMode.CursorEffects;
                case "categoryAudioEffects":
                    return ToolMode.Audio;
                case "categoryBehaviors":
                    return ToolMode.Behaviors;
                case "caption":
                    return ToolMode.Captions;
                default:
                    return ToolMode.Automatic;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
