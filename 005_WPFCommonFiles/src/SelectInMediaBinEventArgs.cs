/*
 * Event arguments holding file names; the constructor stores the caller's list reference,
 * replacing the initial empty list.
 */
using System;
using System.Collections.Generic;

namespace WPFCommonFiles;

public class SelectInMediaBinEventArgs : EventArgs
{
    public List<string> filenames { get; } = new List<string>();

    public SelectInMediaBinEventArgs(List<string> names)
    {
        filenames = names;
    }
}
