/*
 * Window message hook that turns input-language-change and non-client hit-test messages into
 * events. Whatever a handler sets in Handled is copied back to the ref flag, and all other
 * messages leave the flag as it was passed in.
 */
using System;
using WPFCommonFiles;

namespace WPFCamtasia.MessageHook
{
    public class MainWindowMessageHook : IMessageHook, IEventManager
    {
        public event EventHandler<ShowWindowEventArgs> ShowWindow;
        public event EventHandler<NonClientHitTestArgs> NonClientHitTest;
        public event EventHandler<InputLanguageChangedEventArgs> InputLanguageChanged;

        public IntPtr HookProc(
                  IntPtr hwnd,
                  int msg,
                  IntPtr wParam,
                  IntPtr lParam,
                  ref bool handled)
        {
            switch (msg)
            {
                case WM.INPUTLANGCHANGE:
                    InputLanguageChangedEventArgs inputLanguageChangedArgs = new InputLanguageChangedEventArgs();
                    InputLanguageChanged?.Invoke(this, inputLanguageChangedArgs);
                    handled = inputLanguageChangedArgs.Handled;
                    break;
                case WM.NCHITTEST:
                    // Passes lParam in as the coordinate that subscribers inspect.
                    NonClientHitTestArgs args = new NonClientHitTestArgs(lParam);
                    NonClientHitTest?.Invoke(this, args);
                    handled = args.Handled;
                    break;
                default:
                    break;
            } 

            // Always returns zero as the message result, whether or not a handler marked the
            // message handled.
            return IntPtr.Zero;
        }
    }
}
