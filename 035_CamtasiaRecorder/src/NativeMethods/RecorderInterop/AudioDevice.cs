using System.Runtime.InteropServices;
using WPFSharedFiles.Helpers;

namespace CamtasiaRecorder.NativeMethods.RecorderInterop
{
    /// <summary>
    /// An audio recording device as the SDK lists it; the name is a fixed UTF-8 buffer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    internal struct AudioDevice
    {
        internal const int NameSize = 512;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NameSize)]
        private byte[] _name;

        public string Name => StringHelper.DecodeUtf8(_name);
    }
}
