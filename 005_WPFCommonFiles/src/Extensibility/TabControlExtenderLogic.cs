using System.Windows.Controls;
using ObsaDex.ExtensibilityFramework.Composition;

namespace WPFCommonFiles.Extensibility
{
    /// <summary>
    /// Adds the tabs of the feature modules of one extension type to a TabControl.
    /// </summary>
    public static class TabControlExtenderLogic
    {
        /// <summary>
        /// Appends each module's tab after the tabs already in the control, in the provider's order.
        /// </summary>
        public static void InsertFeaturesIntoTab<TExtension>(TabControl tabControl, IFeatureProvider featureProvider)
            where TExtension : IMediaBinTabExtension
        {
            foreach (var module in featureProvider.GetModules<TExtension>())
            {
                tabControl.Items.Add(module.TabItem);
            }
        }
    }
}
