/*
 * Carries transcoding progress as an integer. The parameterless constructor leaves Progress at
 * zero until it is set.
 */
using System;

namespace WPFCommonFiles.ProductionInterop
{
    public class TranscodingServiceProgressEventArgs : EventArgs
    {
        #region Constructor
        public TranscodingServiceProgressEventArgs()
        {
        }

        public TranscodingServiceProgressEventArgs(int progress)
        {
            Progress = progress;
        }
        #endregion

        public int Progress { get; set; }
    }
}
