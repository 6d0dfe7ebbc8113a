/*
 * Carries an integer volume level for updating a volume slider.
 */
using System;

namespace WPFCommonFiles
{
    public class UpdateVolumeSliderEventArgs : EventArgs
    {
        public int CurrentVolumeLevel { get; set; }
    }
}
