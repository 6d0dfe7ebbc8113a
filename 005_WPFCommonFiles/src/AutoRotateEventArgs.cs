/*
 * Event data carrying a nullable auto-rotate text flag and whether that setting is revertable.
 */
using System;
namespace WPFCommonFiles
{
    public class AutoRotateEventArgs : EventArgs
    {
        public bool? AutoRotateText { get; set; }
        public bool IsAutoRotateRevertable { get; set; }
    }
}
