/*
 * Carries the playhead position as a long time.
 */
using System;
using InteropDependencies;
namespace WPFCommonFiles
{
    public class PlayHeadEventArgs : EventArgs
    {
        public long Position { get; set; }
    }
}
