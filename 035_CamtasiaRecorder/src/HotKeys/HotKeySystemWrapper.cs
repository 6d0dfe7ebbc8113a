/*
 * A thin pass-through to the Win32 RegisterHotKey and UnregisterHotKey calls. The WPF Key is
 * converted to a virtual-key code, and the WPF ModifierKeys flags are cast directly to the native
 * modifier bits.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using ObsaDex.Win32;

namespace CamtasiaRecorder.HotKeys
{
    [ExcludeFromCodeCoverage]
    public class HotKeySystemWrapper : IHotKeySystemWrapper
    {
        public bool RegisterHotKey(nint hwnd, int id, Key key, ModifierKeys modifiers)
        {
            var virtualKey = (VirtualKeys)KeyInterop.VirtualKeyFromKey(key);
            return User32.RegisterHotKey(hwnd, id, (uint)modifiers, (int)virtualKey);
        }

        public bool UnregisterHotKey(nint hwnd, int id) => User32.UnregisterHotKey(hwnd, id);
    }
}
