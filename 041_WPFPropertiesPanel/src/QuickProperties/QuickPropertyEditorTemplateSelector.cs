namespace WPFPropertiesPanel.QuickProperties
{
    using System.Windows;
    using System.Windows.Controls;

    using InteropDependencies.QuickProperties;
    using WPFCommonControls.ExtensionMethods;
    using IQuickPropertyEditorQuickProperty = WPFCommonFiles.QuickProperties.IQuickPropertyEditorQuickProperty;

    /// <summary>
    /// Selects an appropriate template based on a quick property's visible state
    /// </summary>
    public class QuickPropertyEditorTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Gets or sets the visible template.
        /// </summary>
        public DataTemplate VisibleTemplate { get; set; }

        /// <summary>
        /// Gets or sets the available template.
        /// </summary>
        public DataTemplate AvailableTemplate { get; set; }

        /// <summary>
        /// When overridden in a derived class, returns a <see cref="T:System.Windows.DataTemplate" /> based on custom logic.
        /// </summary>
        /// <param name="item">The data object for which to select the template.</param>
        /// <param name="container">The data-bound object.</param>
        /// <returns>
        /// Returns a <see cref="T:System.Windows.DataTemplate" /> or null. The default value is null.
        /// </returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Read from the window's DataContext, not the container's, so it only works once the
            // container is in a window whose DataContext is the editor view model. Otherwise this
            // dereferences null.
            var viewModel = ((container as FrameworkElement).FindVisualAncestor<Window>()).DataContext as QuickPropertyEditorViewModel;
            var quickProperty = item as IQuickPropertyEditorQuickProperty;

            // Items that are not quick properties fall back to the default selection.
            if (quickProperty == null)
            {
                return base.SelectTemplate(item, container);
            }

            // Membership in VisibleProperties picks the template. Items that move between lists
            // only change template when the selector runs again.
            return viewModel.VisibleProperties.Contains(quickProperty) ? VisibleTemplate : AvailableTemplate;
        }
    }
}
