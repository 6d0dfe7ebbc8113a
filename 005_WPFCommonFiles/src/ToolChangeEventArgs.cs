using System;
using InteropDependencies;
using ToolMode = WPFCommonFiles.DataTypes.ToolMode;

namespace WPFCommonFiles;

public class ToolChangeEventArgs : EventArgs
{
    public ToolMode CurrentToolMode { get; set; }
}
