/*
 * Carries the result of a device frame import to DeviceFramesViewModel. That handler uses it to
 * decide whether to show a message, which icon the message gets and whether to reload the list.
 */
using System;

namespace WPFPropertiesPanel.DeviceFrames
{
    public class ImportFinishedEventArgs : EventArgs
    {
        public bool FromAssetStore { get; set; }
        public bool Success { get; set; }
        public bool Error { get; set; }
        public bool ShowImportResultMessage { get; set; }
        public string Message { get; set; }
    }
}
