/*
 * Event argument types that carry an SDK error code with its source, and an audio peak volume.
 */
using System;

namespace CamtasiaRecorder.NativeMethods.RecorderInterop
{
    public class SDKErrorEventArgs : EventArgs
    {
        public SDKType SDK { get; set; }
        public int ErrorCode { get; set; }
    }

    public class VolumeUpdatedArgs : EventArgs
    {
        public int Volume { get; set; }
    }
}
