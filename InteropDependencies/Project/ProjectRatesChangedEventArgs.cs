using System;

namespace InteropDependencies.Project
{
    /// <summary>
    /// The project's rates after a change: the edit rate in timeline units per second and the frame
    /// rate in frames per second.
    /// </summary>
    public class ProjectRatesChangedEventArgs : EventArgs
    {
        public ProjectRatesChangedEventArgs(long editRate, int frameRate)
        {
            EditRate = editRate;
            FrameRate = frameRate;
        }

        public long EditRate { get; }

        public int FrameRate { get; }
    }
}
