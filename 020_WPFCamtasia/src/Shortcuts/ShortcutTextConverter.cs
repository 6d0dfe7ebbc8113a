/*
 * Multi-value converter that picks a shortcut's display text from its input status and view model.
 * The first two statuses map to resource strings; any other status uses the view model's
 * DisplayString.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using WPFElementsRes.Properties;

namespace WPFCamtasia.Shortcuts
{
    public class ShortcutTextConverter : MarkupExtension, IMultiValueConverter
    {
        private readonly Func<string, string> _resourceProvider;

        /// <summary>
        /// By default resource keys are looked up in the shared resource manager; the other
        /// constructor accepts any lookup function.
        /// </summary>
        public ShortcutTextConverter() : this(r => Resources.ResourceManager.GetString(r))
        {
        }

        public ShortcutTextConverter(Func<string, string> resourceProvider)
        {
            _resourceProvider = resourceProvider;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Binding order matters: values[0] must be the status and values[1] the
            // ShortcutViewModel, or the casts throw.
            var inputStatus = (ShortcutInputStatus)values[0];
            var viewModel = (ShortcutViewModel)values[1];

            switch (inputStatus)
            {
                case ShortcutInputStatus.Unassigned:
                    return _resourceProvider("IDS_HotkeyAdd");

                case ShortcutInputStatus.AwaitingInput:
                    return _resourceProvider("IDS_HotkeyPressAKeyText");

                // Covers Assigned and any other status value. The view model is read only here.
                default:
                    return viewModel.DisplayString;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // Returns a single DoNothing entry, so the sources are left unchanged.
            return new object[] { Binding.DoNothing };
        }
    }
}
