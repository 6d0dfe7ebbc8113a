/*
 * One favoriteable callout item: it can be added to the timeline at the playhead, given a
 * thumbnail for a theme, and unsubscribed.
 */
using WPFCamtasia.Presets;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Favorites;
using InteropDependencies.Annotations;
using CalloutStyle = InteropDependencies.Annotations.CalloutStyle;

namespace WPFCamtasia.ToolPanel.Annotations
{
    public interface ICalloutViewModel : IFavoriteable
    {
        void AddToTimelineAtPlayhead();
        void GenerateThumbnail(string theme);
        void Unsubscribe();

        /// <summary>
        /// The only settable property here, so the item's visibility can be changed from outside.
        /// </summary>
        bool ShouldShow { get; set; }
        CalloutStyle Style { get; }
        string FilePath { get; }
        string Type { get; }
        CalloutCategory Category { get; }
        IPresetableItemViewModel PresetableViewModel { get; } 
    }
}
