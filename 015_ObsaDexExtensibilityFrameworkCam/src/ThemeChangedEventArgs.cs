using System;

namespace ObsaDex.ExtensibilityFramework.Camtasia
{
    /// <summary>
    /// Names the theme now applied to the selected media; an empty Id means none is.
    /// </summary>
    public class ThemeChangedEventArgs : EventArgs
    {
        public string Id { get; set; }
    }
}
