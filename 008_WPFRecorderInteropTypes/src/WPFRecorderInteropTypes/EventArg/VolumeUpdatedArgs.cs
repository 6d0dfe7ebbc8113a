/*
 * Carries an integer volume for the gate's system audio and microphone volume events.
 */
using System;

namespace WPFRecorderInteropTypes.EventArg
{
    public class VolumeUpdatedArgs : EventArgs
    {
        public int Volume { get; set; }
    }
}
