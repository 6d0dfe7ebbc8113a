/*
 * Checks that WindowInformation, given a native handle, releases that handle only once however
 * many times it is disposed itself; the handle counts its own Dispose calls.
 */
using System;
using WPFRecorderInteropTypes;
using WPFRecorderInteropTypes.DataTypes;
using Xunit;

namespace UnitTests.WPFRecorderInteropTypes
{
    public class RecorderInteropTypesTests
    {
        private sealed class CountingHandle : INativeHandle
        {
            public int Releases { get; private set; }
            public IntPtr Handle => new IntPtr(42);
            /// <summary>
            /// Every call counts, so a second release would show up as 2.
            /// </summary>
            public void Dispose() => Releases++;
        }

        [Fact]
        public void WindowInformationReleasesItsHandleOnceHoweverOftenDisposed()
        {
            var handle = new CountingHandle();
            var window = new WindowInformation(handle, "Editor", @"C:\app.exe", new IntPtr(7));

            window.Dispose();
            window.Dispose();

            Assert.Equal(1, handle.Releases);
        }
    }
}
