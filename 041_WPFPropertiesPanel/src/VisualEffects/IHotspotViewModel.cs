/*
 * Declares what a hotspot panel exposes: four action flags, a minute/second/frame go-to position,
 * and a read-only URL text. It also carries a timeline length source and a project rates provider,
 * and offers UpdateUI to refresh the view.
 */
namespace WPFPropertiesPanel.VisualEffects
{
    using WPFPropertiesPanel.ViewModel;

    using WPFCommonFiles.ProjectEditRate;

    public interface IHotspotViewModel
    {
        ITimelineLengthViewModel TimelineLengthViewModel { get; }

        bool HotspotClickToContinue { get; set; }

        bool HotspotGoToFrame { get; set; }

        bool HotspotGoToMarker { get; set; }

        bool HotspotJumpToURL { get; set; }

        /// <summary>
        /// The target position is split into three integers: minute, second and frame.
        /// </summary>
        int HotspotGotoFrameMinute { get; set; }

        int HotspotGotoFrameSecond { get; set; }

        int HotspotGotoFrameFrame { get; set; }

        string HotspotURLText { get; }

        /// <summary>
        /// Comes from the imported ProjectEditRate namespace.
        /// </summary>
        IProjectRatesProvider ProjectRatesProvider { get; }

        void UpdateUI();
    }
}
