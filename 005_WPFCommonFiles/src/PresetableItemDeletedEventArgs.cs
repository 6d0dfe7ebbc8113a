/*
 * Event arguments carrying a file path that is fixed at construction.
 */
using System;

namespace WPFCommonFiles;

public class PresetableItemDeletedEventArgs : EventArgs
{
    public PresetableItemDeletedEventArgs(string filePath)
    {
        FilePath = filePath;
    }

    public string FilePath { get; }
}
