/*
 * Picks the text for the shortcut box from a multi-binding whose first value is the input status
 * and whose second is the display string. Unassigned and AwaitingInput show localized prompts from
 * resources, and any other status shows the display string.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace WPFSharedFiles.Shortcuts
{
    public class ShortcutTextConverter : MarkupExtension, IMultiValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Returning itself lets XAML use the converter inline as a markup extension.
            return this;
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var shortcutInputStatus = (ShortcutInputStatus)values[0];
            string shortcutDisplayString = (string)values[1];

            return shortcutInputStatus switch
            {
                ShortcutInputStatus.Unassigned => Properties.Resources.IDS_Shortcuts_AddShortcut,
                ShortcutInputStatus.AwaitingInput => Properties.Resources.IDS_Shortcuts_PressAShortcut,
                _ => shortcutDisplayString,
            };
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) => new[] { Binding.DoNothing };
    }
}
