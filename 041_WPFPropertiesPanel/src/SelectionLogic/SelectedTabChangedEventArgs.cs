/*
 * Event data carrying a selected tab index and a flag for manual selection.
 */
using System;

namespace WPFPropertiesPanel.SelectionLogic
{
    public class SelectedTabChangedEventArgs : EventArgs
    {
        public int SelectedTabIndex { get; set; }

        public bool ManuallySelectingTab { get; set; }

    }
}
