using WPFCamtasia.Extensibility.Contexts;

namespace WPFCamtasia.Interfaces
{
  /// <summary>
  /// Welcome Window to handle the creation/opening of a project.
  /// </summary>
  public interface IWelcomeWindow
  {
    /// <summary>
    /// Starts listening for App Context events.
    /// </summary>
    /// <param name="welcomeWindowAppContext">The event object.</param>
    void ListenForAppContextEvents(IWelcomeWindowAppContext welcomeWindowAppContext);

    /// <summary>
    /// Shows the Welcome Window as a dialog and returns its dialog result.
    /// </summary>
    bool? ShowDialog();
  }
}
