using System;

namespace WPFCommonControls.ExtensionMethods
{
    /// <summary>
    /// The events that close a popup; the flags combine.
    /// </summary>
    [Flags]
    public enum PopupCloseType
    {
        None = 0,
        OnClick = 1,
        OnHyperlinkClick = 2,
        OnTimer = 4,
        OnTargetFocusLost = 8
    }
}
