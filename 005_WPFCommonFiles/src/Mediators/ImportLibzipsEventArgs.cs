/*
 * Event data listing the libzip file paths to import. The sequence is kept as passed in, and null
 * is accepted.
 */
using System;
using System.Collections.Generic;

namespace WPFCommonFiles.Mediators
{
    public class ImportLibzipsEventArgs : EventArgs
    {
        public IEnumerable<string> LibzipFiles { get; }

        public ImportLibzipsEventArgs(IEnumerable<string> libzipFiles)
        {
            LibzipFiles = libzipFiles;
        }
    }
}
