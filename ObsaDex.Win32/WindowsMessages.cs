namespace ObsaDex.Win32
{
    /// <summary>
    /// Window messages (WM_), as a window procedure receives them.
    /// </summary>
    public enum WindowsMessages
    {
        /// <summary>WM_DESTROY: the window is being destroyed.</summary>
        DESTROY = 0x0002
    }
}
