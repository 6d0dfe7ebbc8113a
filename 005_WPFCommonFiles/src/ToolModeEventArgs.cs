/*
 * Event arguments carrying a tool mode set through the constructor and a separate change request
 * value that keeps its default until assigned.
 */
using System;
using InteropDependencies;
using WPFCommonFiles.DataTypes;
using ToolMode = InteropDependencies.ToolMode;

namespace WPFCommonFiles;

public class ToolModeEventArgs : EventArgs
{
    public ToolModeEventArgs(ToolMode toolModeToShow)
    {
        ToolModeToShow = toolModeToShow;
    }

    public ToolMode ToolModeToShow { get; set; }
    public ToolModeChangeRequest ToolModeChangeRequest { get; set; }
}
