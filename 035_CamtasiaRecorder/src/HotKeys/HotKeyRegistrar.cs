/*
 * Registers system-wide hotkeys against one window and runs the bound ICommand when Windows
 * delivers WM_HOTKEY to that window. Each successful registration gets the next integer id. One
 * table maps an id to its command for dispatch, and the other maps a key and modifiers pair to its
 * id for unregistering. SetWindowHandle must be called first: it stores the handle and hooks the
 * window's message procedure. The register and unregister methods throw until it has been called.
 */
using System;
using System.Collections.Generic;
using CamtasiaRecorder.NativeMethods.RecorderInterop;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using System.Windows.Interop;
using NeverTranslateNS;

namespace CamtasiaRecorder.HotKeys
{
    public class HotKeyRegistrar : IHotKeyRegistrar
    {
        #region Fields

        private readonly IHotKeySystemWrapper _hotKeySystemWrapper;
        private readonly Dictionary<int, ICommand> _commandTable = [];
        private readonly Dictionary<(Key, ModifierKeys), int> _idTable = [];
        /// <summary>
        /// The counter starts at 1 and moves on only after a success, so a refused attempt leaves
        /// the same id for the next one; ids are never reused after unregistering.
        /// </summary>
        private int _id = 1;
        private nint _windowHandle;

        #endregion
        #region Construction/Destruction

        public HotKeyRegistrar(IHotKeySystemWrapper hotKeySystemWrapper)
        {
            _hotKeySystemWrapper = hotKeySystemWrapper ?? throw new ArgumentNullException(nameof(hotKeySystemWrapper));
        }

        #endregion
        #region IHotkeyRegistrar Interface

        public void SetWindowHandle(nint windowHandle)
        {
            _windowHandle = windowHandle;
            // Each call adds another hook. Calling this twice for the same window would make each
            // hotkey message run WndProc twice.
            HwndSource.FromHwnd(windowHandle).AddHook(WndProc);
        }

        public bool RegisterHotKey(Key key, ModifierKeys modifiers, ICommand command)
        {
            if (_windowHandle == nint.Zero)
            {
                throw new InvalidOperationException(NeverTranslateClass.NeverTranslate("The window handle must be set before calling RegisterHotKey."));
            }

            var hotKeyRegistered = _hotKeySystemWrapper.RegisterHotKey(_windowHandle, _id, key, modifiers);
            if (hotKeyRegistered)
            {
                // Both tables are filled only after the system accepted the hotkey, so a refused
                // combination leaves no entries behind.
                _commandTable.Add(_id, command);
                _idTable.Add((key, modifiers), _id);
                _id ++;
            }

            return hotKeyRegistered;
        }

        public bool UnregisterHotKey(Key key, ModifierKeys modifiers)
        {
            if (_windowHandle == nint.Zero)
            {
                throw new InvalidOperationException(NeverTranslateClass.NeverTranslate("The window handle must be set before calling UnregisterHotKey."));
            }

            // An unknown combination returns false without making the system call.
            var idFound = _idTable.TryGetValue((key, modifiers), out var id);
            if (!idFound)
            {
                return false;
            }
            var unregistered = _hotKeySystemWrapper.UnregisterHotKey(_windowHandle, id);
            // If the system call fails, both entries stay in place, so a later call can try again.
            if (unregistered)
            {
                _commandTable.Remove(id);
                _idTable.Remove((key, modifiers));
            }

            return unregistered;
        }

        #endregion
        #region Private Implementation

        nint WndProc(nint hwnd, int msg, nint wParam, nint lParam, ref bool handled)
        {
            if (msg == WM_HOTKEY)
            {
                // For WM_HOTKEY, wParam carries the id given at registration. An id missing from
                // the table, such as one already unregistered, is ignored.
                var id = (int)wParam;
                if (_commandTable.TryGetValue(id, out var command))
                {
                    // Commands get a null parameter, and CanExecute acts as a guard, so a command
                    // that reports it cannot run is skipped.
                    if (command.CanExecute(null))
                        command.Execute(null);
                }
            }
            // handled is left false, so WPF still passes the message to later hooks and to the
            // window's own procedure.
            return IntPtr.Zero;
        }
        
        #endregion
        #region Nested Classes

        /// <summary>
        /// The WIN32 Message code for a hotkey
        /// </summary>
        private const int WM_HOTKEY = 786;

        #endregion
    }

}
