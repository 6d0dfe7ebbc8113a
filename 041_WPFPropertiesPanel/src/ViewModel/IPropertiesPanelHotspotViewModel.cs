using WPFCommonFiles;
using WPFCommonFiles.ProjectEditRate;

namespace WPFPropertiesPanel.ViewModel
{
    /// <summary>
    /// Contract for the properties panel's hotspot section, covering the click action and its jump
    /// target.
    /// </summary>
    public interface IPropertiesPanelHotspotViewModel
    {
        /// <summary> View Model for common Timeline Start and End Times controls </summary>
        ITimelineLengthViewModel TimelineLengthViewModel { get; }

        /// <summary>
        /// Setting and Display of Project Edit Rate. 
        /// </summary>
        IProjectEditRateViewModel ProjectEditRateViewModel { get; }

        bool ShowHotspotProperties { get; }

        bool HotspotClickToContinue { get; set; }
        bool HotspotGoToFrame { get; set; }
        bool HotspotGoToMarker { get; set; }
        bool HotspotJumpToURL { get; set; }
        /// <summary>
        /// The jump target is split into minute, second and frame fields, so the frame count
        /// depends on the project edit rate.
        /// </summary>
        int HotspotGotoFrameMinute { get; set; }
        int HotspotGotoFrameSecond { get; set; }
        int HotspotGotoFrameFrame { get; set; }
        /// <summary>
        /// The URL text can only be read through this contract.
        /// </summary>
        string HotspotURLText { get; }

        void UpdateHotspotState();
        void UpdateHotspotProperties(HotspotEventArgs hotspotArgs);
        void UpdateMarkerProperties(MarkersEventArgs markersArgs);
    }
}
