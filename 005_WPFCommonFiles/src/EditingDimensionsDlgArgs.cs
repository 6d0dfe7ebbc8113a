using System;
namespace WPFCommonFiles
{
    /// <summary>
    /// Holds Information about an Editing Dimensions Dialog Event
    /// </summary>
    public class EditingDimensionsDlgArgs : EventArgs
    {
        /// <summary>
        /// Dialog options sent in, plus AcceptedChanges to report whether the user confirmed.
        /// </summary>
        public bool MaintainAspectRatio { get; set; }
        public bool IsTimelineEmpty { get; set; }
        public bool AcceptedChanges { get; set; }
    }
}
