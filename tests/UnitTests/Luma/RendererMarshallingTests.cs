using System;
using System.Runtime.InteropServices;
using ObsaDex.Luma.CSRenderLib;
using PendingException = ObsaDex.Luma.LumaSWIGWrapperPINVOKE.SWIGPendingException;
using Xunit;

namespace UnitTests.Luma
{
    public class RendererMarshallingTests
    {
        [Fact]
        public void ResourcePathsReachTheRendererAsUtf8StringsAndCountedFolderLists()
        {
            var paths = new ClientResourcePaths
            {
                MediaImagesFolder = @"C:\Média\Bilder",
                DeviceFrameFolders = { @"C:\Frames", @"D:\Überrahmen" },
            };

            using var marshaller = new NativeClientResourcePathsMarshaller(paths);
            var native = marshaller.NativeClientResourcePaths;

            Assert.Equal(@"C:\Média\Bilder", Marshal.PtrToStringUTF8(native.mediaImagesFolder));
            Assert.Equal(IntPtr.Zero, native.cursorImagesFolder);
            Assert.Equal(2, native.deviceFrameFolderCount);
            Assert.Equal(@"D:\Überrahmen", Marshal.PtrToStringUTF8(Marshal.ReadIntPtr(native.deviceFrameFolders, IntPtr.Size)));
            Assert.Equal(0, native.colorLUTFolderCount);
            Assert.Equal(IntPtr.Zero, native.colorLUTFolders);
        }

        [Fact]
        public void StringArgumentsCrossAsNulTerminatedUtf8()
        {
            var marshaler = UTF8Marshaler.GetInstance(null);

            IntPtr native = marshaler.MarshalManagedToNative("Übergang");
            try
            {
                Assert.Equal(0xC3, Marshal.ReadByte(native, 0));
                Assert.Equal(0, Marshal.ReadByte(native, "Übergang".Length + 1));
                Assert.Equal("Übergang", marshaler.MarshalNativeToManaged(native));
            }
            finally
            {
                marshaler.CleanUpNativeData(native);
            }

            Assert.Equal(IntPtr.Zero, marshaler.MarshalManagedToNative(null));
        }

        [Fact]
        public void ANativeErrorIsHandedOutOnceAndASecondOneIsNotLostSilently()
        {
            var first = new InvalidOperationException("first");

            PendingException.Set(first);
            Assert.True(PendingException.Pending);
            Assert.Throws<ApplicationException>(() => PendingException.Set(new InvalidOperationException("second")));

            Assert.Same(first, PendingException.Retrieve());
            Assert.False(PendingException.Pending);
            Assert.Null(PendingException.Retrieve());
        }
    }
}
