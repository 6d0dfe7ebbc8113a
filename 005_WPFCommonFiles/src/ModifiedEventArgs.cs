/*
 * Carries a single bool, bModified, for a modified-state event.
 */
using System;
using InteropDependencies;
namespace WPFCommonFiles
{
    public class ModifiedEventArgs : EventArgs
    {
        public bool bModified { get; set; }
    }
}
