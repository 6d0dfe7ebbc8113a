/*
 * Event data that carries the ITheme reported by a theme-selection change.
 */
using System;
using Theming.Model;

namespace Theming.PickerControl
{
    public class SelectedThemeEventArgs : EventArgs
    {
        public ITheme Theme { get; set; }
    }
}
