namespace WPFCamtasia
{
  using ToolMode = InteropDependencies.ToolMode;

  /// <summary>
  /// Used to switch between tool modes.
  /// </summary>
  public interface IToolSwitcher
  {
    /// <summary>
    /// Allows users to listen for OnShowToolMode.
    /// </summary>
    event ShowToolModeEvent OnShowToolMode;

    /// <summary>
    /// Invokes the event that shows the specified tool mode.
    /// </summary>
    /// <param name="toolMode">The tool mode we want to show.</param>
    void ShowToolMode(ToolMode toolMode);
  }

  /// <summary>
  /// Delegate for a ShowToolMode event.
  /// </summary>
  public delegate void ShowToolModeEvent(ToolMode toolMode);
}
