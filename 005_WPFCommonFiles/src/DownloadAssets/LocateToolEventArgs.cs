using System;
using InteropDependencies;
using ToolMode = WPFCommonFiles.DataTypes.ToolMode;

namespace WPFCommonFiles.DownloadAssets;

/// <summary>
/// Names the tool mode that handlers should locate.
/// </summary>
public class LocateToolEventArgs : EventArgs
{
  public LocateToolEventArgs(ToolMode toolMode)
  {
    ToolMode = toolMode;
  }

  public ToolMode ToolMode { get; }
}
