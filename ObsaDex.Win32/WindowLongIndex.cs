namespace ObsaDex.Win32
{
    /// <summary>
    /// The window values that <see cref="User32.GetWindowLong"/> and <see cref="User32.SetWindowLong"/> read and write.
    /// </summary>
    public enum WindowLongIndex
    {
        /// <summary>GWL_STYLE</summary>
        Style = -16,
        GWL_EXSTYLE = -20
    }
}
