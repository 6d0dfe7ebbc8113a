/*
 * Carries only the id of the badge whose visibility changed; handlers reread the state themselves.
 */
using System;

namespace WPFSharedFiles.Badging
{
    public class BadgeVisiblityChangedEventArgs : EventArgs
    {
        public string BadgeID { get; set; }
    }
}
