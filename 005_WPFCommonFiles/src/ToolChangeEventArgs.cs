/*
 * Event arguments carrying the current tool mode, settable after construction.
 */
using System;
using InteropDependencies;

namespace WPFCommonFiles;

public class ToolChangeEventArgs : EventArgs
{
    public ToolMode CurrentToolMode { get; set; }
}
