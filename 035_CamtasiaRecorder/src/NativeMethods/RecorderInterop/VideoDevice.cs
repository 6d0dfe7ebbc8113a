using System.Runtime.InteropServices;
using WPFSharedFiles.Helpers;

namespace CamtasiaRecorder.NativeMethods.RecorderInterop
{
    /// <summary>
    /// A camera as the SDK lists it; id and name are fixed UTF-8 buffers.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    internal struct VideoDevice
    {
        internal const int IdSize = 1024;
        internal const int NameSize = 512;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = IdSize)]
        private byte[] _id;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NameSize)]
        private byte[] _name;

        public string Id => StringHelper.DecodeUtf8(_id);

        public string Name => StringHelper.DecodeUtf8(_name);
    }
}
