/*
 * Collects dropped file paths in a get-only list that starts out empty.
 */
using System;
using System.Collections.Generic;

namespace WPFCommonFiles
{
    public class DropFilesFromExplorerEventArgs : EventArgs
    {
        public List<string> Files { get; } = new List<string>();
    }
}
