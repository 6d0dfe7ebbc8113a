/*
 * Event data holding a ToolMode value, set once through the constructor and read-only afterwards.
 */
using System;
using InteropDependencies;

namespace WPFCommonFiles.DownloadAssets;

public class LocateToolEventArgs : EventArgs
{
  public LocateToolEventArgs(ToolMode toolMode)
  {
    ToolMode = toolMode;
  }

  public ToolMode ToolMode { get; }
}
