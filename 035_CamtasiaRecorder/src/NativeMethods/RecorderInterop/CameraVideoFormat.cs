using System.Runtime.InteropServices;

namespace CamtasiaRecorder.NativeMethods.RecorderInterop
{
    /// <summary>
    /// One video format a camera offers.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    internal struct CameraVideoFormat
    {
        public uint Width;
        public uint Height;
        public float Framerate;
    }
}
