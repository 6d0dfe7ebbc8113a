/*
 * Pairs a kind of progress update with its progress value as a double.
 */
using System;
using WPFCommonFiles.DataTypes;
using InteropDependencies;

namespace WPFCommonFiles
{
    public class ProgressUpdateEventArgs : EventArgs
    {
        public ProgressUpdateType UpdateType { get; set; }
        public double Progress { get; set; }
    }
}
