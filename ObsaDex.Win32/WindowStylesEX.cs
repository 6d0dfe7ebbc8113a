namespace ObsaDex.Win32
{
    /// <summary>
    /// Extended window styles, read and written through <see cref="WindowLongIndex.GWL_EXSTYLE"/>.
    /// </summary>
    public static class WindowStylesEX
    {
        /// <summary>
        /// Mouse hit-testing passes through the window to the windows below it.
        /// </summary>
        public const int WS_EX_TRANSPARENT = 0x00000020;
    }
}
