using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using static UI.ViewModel.LicensingUIViewStates;

namespace Identity.Product.UI.Converters
{
    /// <summary>
    /// Converter to translate View State to Visibility based on string parameter
    /// to make it simple query your enum view states by view state
    /// Example: 
    /// Visibility="{TemplateBinding DisplayState,
    ///              Converter={StaticResource ViewStateToVisibilityConverter},
    ///              ConverterParameter=BeginTrial}"/>
    /// </summary>
    public class ViewStateToVisibilityConverter : IValueConverter
    {
        /// <inheritdoc />
        /// <summary>
        /// Visible only when the bound view state matches the view state named by the parameter
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Collapsed in the designer, and when either the state or the parameter is missing, so
            // nothing shows without a real state.
            if (value == null || parameter == null ||
                 (bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue)
            {
                return Visibility.Collapsed;
            }
            var state = (ViewState)value;
            var desiredState = (string)parameter;

            // ViewState.Unknown == passed in state this happens mostly in design mode
            var paramViewState = (ViewState)Enum.Parse(typeof(ViewState), desiredState);
            // Unknown never matches, even when both sides are Unknown, so an uninitialised state
            // shows no panel.
            if (state == ViewState.Unknown || paramViewState == ViewState.Unknown)
            {
                return Visibility.Collapsed;
            }
            return state == paramViewState ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only: several states map to Collapsed, so no state can be recovered.
            throw new NotImplementedException();
        }
    }
}
