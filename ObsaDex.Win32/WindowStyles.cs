namespace ObsaDex.Win32
{
    /// <summary>
    /// Window styles (WS_), read and written through <see cref="WindowLongIndex.Style"/>.
    /// </summary>
    public enum WindowStyles
    {
        /// <summary>WS_SYSMENU: the window menu and the buttons of the title bar.</summary>
        SysMenu = 0x00080000
    }
}
