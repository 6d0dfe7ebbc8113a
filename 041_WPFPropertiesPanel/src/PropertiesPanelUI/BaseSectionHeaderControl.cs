using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    /// <summary>
    /// The control the headers of the panel's sections derive from: where a header is placed, it
    /// is given the section's title and the section view model's command that reverts the section.
    /// </summary>
    public class BaseSectionHeaderControl : UserControl
    {
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
            nameof(Title), typeof(string), typeof(BaseSectionHeaderControl), new PropertyMetadata(null));

        /// <summary>
        /// Null where the section's view model has no command that reverts the whole section.
        /// </summary>
        public static readonly DependencyProperty RevertCommandProperty = DependencyProperty.Register(
            nameof(RevertCommand), typeof(ICommand), typeof(BaseSectionHeaderControl), new PropertyMetadata(null));

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public ICommand RevertCommand
        {
            get => (ICommand)GetValue(RevertCommandProperty);
            set => SetValue(RevertCommandProperty, value);
        }
    }
}
