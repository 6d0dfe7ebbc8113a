/*
 * Event arguments whose settable Handled flag lets a handler mark the event processed.
 */
using System;

namespace WPFCommonFiles;

public class InputLanguageChangedEventArgs : EventArgs
{
    public bool Handled { get; set; }
}
