using System;

namespace WPFCommonFiles 
{
    /// <summary>
    /// the current volume of the narration (includes speaker and microphone)
    /// </summary> 
    public class UpdateVolumeEventArgs : EventArgs
    {
        /// <summary>
        /// The current narration level as a double.
        /// </summary>
        public double CurrentLevel { get; set; }
    }
}
