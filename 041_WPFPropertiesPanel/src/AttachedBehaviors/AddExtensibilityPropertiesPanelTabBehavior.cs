using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using ObsaDex.ExtensibilityFramework.Composition;
using WPFPropertiesPanel.Extensibility;

namespace WPFPropertiesPanel.AttachedBehaviors
{
    public class AddExtensibilityPropertiesPanelTabBehavior : Behavior<TabControl>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.Loaded += AssociatedObject_Loaded;
        }

        /// <summary>
        /// A module "owns" a tab. The modules are retrieved from the feature provider.
        /// The tab is then "inserted" into the properties panel.
        /// The module provides the panel with a TabItem
        /// </summary>
        private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            // Tab modules are read once, when the TabControl first loads; modules registered after
            // that never get a tab.
            var propertiesTabModules = FeatureProvider.Instance.GetModules<IPropertiesPanelTabModule>();

            foreach (var module in propertiesTabModules)
            {
                // Each tab is inserted at position 0, so the tabs end up in reverse order of the
                // modules and all come before the tabs already in the control.
                AssociatedObject.Items.Insert(0, module.TabItem);
            }

            // Unhooking after the first run stops a reload, such as the control being re-parented,
            // from inserting the same TabItems a second time.
            AssociatedObject.Loaded -= AssociatedObject_Loaded;
        }
    }
}
