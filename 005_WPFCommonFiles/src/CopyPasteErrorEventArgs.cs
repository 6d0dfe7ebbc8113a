using System;
using WPFCommonFiles.DataTypes;
using InteropDependencies;
namespace WPFCommonFiles
{
    /// <summary>
    /// Holds Information about a Copy Paste Error Event
    /// </summary>
    public class CopyPasteErrorEventArgs : EventArgs
    {
        /// <summary>
        /// Tells listeners which kind of copy or paste failure happened.
        /// </summary>
        public CopyPasteErrorType ErrorType { get; set; }
    }
}
