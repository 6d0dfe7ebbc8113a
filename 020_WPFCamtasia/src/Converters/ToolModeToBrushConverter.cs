/*
 * Picks the accent brush for a tool mode by looking up named brushes in the application resources.
 * As with the bin item converter, the value is parsed from its string form. Several modes share
 * one brush key. Modes without a case get a new, empty brush.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using InteropDependencies;
using NeverTranslateNS;

namespace WPFCamtasia.Converters
{
    public class ToolModeToBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            ToolMode mode;
            // The result of TryParse is ignored. On failure, mode holds the enum's zero value, and
            // the switch handles that like any other value.
            Enum.TryParse(value.ToString(), out mode);

            // Brushes are looked up on each conversion, so this needs a running Application with
            // these keys present.
            var resourceDictionary = Application.Current.Resources;
            
            switch (mode)
            {
                case ToolMode.Animations:
                    // The "as" cast means a missing key or a non-SolidColorBrush resource gives
                    // null instead of throwing.
                    return resourceDictionary["AnimationsBrush".NeverTranslate()] as SolidColorBrush;
                case ToolMode.Audio:
                    return resourceDictionary["EffectAudioBrush".NeverTranslate()] as SolidColorBrush;
                case ToolMode.Behaviors:
                    return resourceDictionary["BehaviorsBrush".NeverTranslate()] as SolidColorBrush;
                // CALLOUTS, Media and Props all use ControlBrightBrush.
                case ToolMode.CALLOUTS:
                    return resourceDictionary["ControlBrightBrush".NeverTranslate()] as SolidColorBrush;
                case ToolMode.Closedcaptions:
                    return resourceDictionary["CaptionsBrush".NeverTranslate()] as SolidColorBrush;
                case ToolMode.Cursor:
                    return resourceDictionary["EffectCursorBrush".NeverTranslate()] as SolidColorBrush;
                case ToolMode.Favorites:
                    return resourceDictionary["FavoriteSelectedBrush".NeverTranslate()] as SolidColorBrush;
                case ToolMode.Media:
                    return resourceDictionary["ControlBrightBrush".NeverTranslate()] as SolidColorBrush;
                case ToolMode.Props:
                    return resourceDictionary["ControlBrightBrush".NeverTranslate()] as SolidColorBrush;
                case ToolMode.Transitions:
                    return resourceDictionary["TransistionsBrush".NeverTranslate()] as SolidColorBrush;
                case ToolMode.Visual:
                    return resourceDictionary["EffectVisualBrush".NeverTranslate()] as SolidColorBrush;
                case ToolMode.VoiceNarration:
                    return resourceDictionary["SoftRedRecordBrush".NeverTranslate()] as SolidColorBrush;
                default:
                    // Modes without a case get a fresh SolidColorBrush that is not taken from the
                    // resources.
                    return new SolidColorBrush();
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
