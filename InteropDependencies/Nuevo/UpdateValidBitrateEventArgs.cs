/*
 * Event data carrying a single integer bitrate, assigned through its property.
 */
using System;

namespace InteropDependencies.Nuevo
{
    public class UpdateValidBitrateEventArgs : EventArgs
    {
        public int ValidBitrate { get; set; }

        public UpdateValidBitrateEventArgs()
        {
            
        }
    }
}
