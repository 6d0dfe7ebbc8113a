/*
 * When the TabControl first loads, fills it with the IMediaBinTabExtension features that
 * FeatureProvider.Instance supplies, through TabControlExtenderLogic.
 */
using System.Windows.Controls;
using System.Windows.Interactivity;
using WPFCommonFiles.Extensibility;
using ObsaDex.ExtensibilityFramework.Camtasia;
using ObsaDex.ExtensibilityFramework.Composition;

namespace WPFCommonFiles.AttachedBehaviors
{
    public class MediaBinTabExtenderBehavior : Behavior<TabControl>
    {
        protected override void OnAttached()
        {
            AssociatedObject.Loaded += AssociatedObject_Loaded;
        }

        private void AssociatedObject_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            TabControlExtenderLogic.InsertFeaturesIntoTab<IMediaBinTabExtension>(AssociatedObject, FeatureProvider.Instance);
            // Unsubscribing after the first Loaded means the features are inserted once, even if
            // the TabControl is unloaded and loaded again.
            AssociatedObject.Loaded -= AssociatedObject_Loaded;
        }
    }
}
