/*
 * Event data holding a settable source file path, null until assigned.
 */
using System;

namespace WPFCommonFiles.EventArguments
{
    public class ProxySourceEventArgs : EventArgs
    {
        public string SourceFilePath { get; set; }
    }
}
