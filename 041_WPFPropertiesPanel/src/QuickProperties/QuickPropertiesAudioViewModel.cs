using WPFCommonFiles.Analytics;
using WPFSharedFiles.Paths;

namespace WPFPropertiesPanel.QuickProperties
{
    /// <summary>
    /// A Quick Properties Control for an audio property: the file and whether it is online.
    /// </summary>
    /// <seealso cref="BaseMediaQuickPropertyViewModel" />
    public class QuickPropertiesAudioViewModel : BaseMediaQuickPropertyViewModel
    {
        public QuickPropertiesAudioViewModel(
            int index,
            string label,
            string filePath,
            bool online,
            IEditingAnalyticsEventTracker editingAnalyticsEventTrackerTracker,
            IPathHelper pathHelper)
            : base(index, label, filePath, online, editingAnalyticsEventTrackerTracker, pathHelper)
        {
        }

        /// <summary>
        /// Takes the file of another audio view model.
        /// </summary>
        /// <param name="vm">The view model to copy; must be a media view model.</param>
        public override void CopyProperties(BaseQuickPropertyViewModel vm)
        {
            CopyPropertiesWithUIUpdating(() => CopyBaseProperties(vm));
        }
    }
}
