namespace ObsaDex.Win32
{
    /// <summary>
    /// How <see cref="User32.ShowWindow"/> shows a window (SW_).
    /// </summary>
    public enum ShowWindowCmd
    {
        /// <summary>SW_RESTORE: brings a minimized or maximized window back to its size and position.</summary>
        Restore = 9
    }
}
