/*
 * Drives MainWindowMessageHook.HookProc directly with window messages and checks the handled flag
 * it writes back. A non-client hit test becomes a NonClientHitTest event that carries lParam as
 * its coordinate and copies the subscriber's Handled into the flag. A language change with no
 * subscriber, and an unrelated message, both leave the flag false.
 */
using System;
using WPFCamtasia.MessageHook;
using WPFCommonFiles;
using Xunit;

namespace UnitTests.WPFCamtasia
{
    public class MessageHookTests
    {
        [Fact]
        public void TheMainWindowHookTurnsMessagesIntoEventsAndTakesHandledFromTheirSubscribers()
        {
            var hook = new MainWindowMessageHook();
            IntPtr coordinate = IntPtr.Zero;
            // The subscriber stores the coordinate and marks the message handled, which the hook
            // must copy into its ref flag.
            hook.NonClientHitTest += (_, e) => { coordinate = e.Coordinate; e.Handled = true; };
            bool handled = false;

            // lParam 42 comes back as the event's coordinate, and the hook returns IntPtr.Zero.
            Assert.Equal(IntPtr.Zero, hook.HookProc(IntPtr.Zero, WM.NCHITTEST, IntPtr.Zero, new IntPtr(42), ref handled));
            Assert.True(handled);
            Assert.Equal(new IntPtr(42), coordinate);

            // no subscriber: the language change stays unhandled; other messages are let through
            handled = true;
            // The flag starts true here, so reading false afterwards proves the hook wrote it.
            hook.HookProc(IntPtr.Zero, WM.INPUTLANGCHANGE, IntPtr.Zero, IntPtr.Zero, ref handled);
            Assert.False(handled);
            handled = false;
            hook.HookProc(IntPtr.Zero, WM.SHOWWINDOW, IntPtr.Zero, IntPtr.Zero, ref handled);
            Assert.False(handled);
        }
    }
}
