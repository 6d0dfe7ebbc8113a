/*
 * Exposes window-message events for show-window, non-client hit test and input language change,
 * each with its own args type.
 */
using System;
using WPFCommonFiles;

namespace WPFCamtasia.MessageHook
{
    public interface IEventManager
    {
        event EventHandler<ShowWindowEventArgs> ShowWindow;
        event EventHandler<NonClientHitTestArgs> NonClientHitTest;
        event EventHandler<InputLanguageChangedEventArgs> InputLanguageChanged;
    }
}
