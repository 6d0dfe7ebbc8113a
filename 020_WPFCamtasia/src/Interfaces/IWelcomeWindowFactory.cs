namespace WPFCamtasia.Interfaces
{
  using WPFCamtasia.ViewModel;

  /// <summary>
  /// Creates the Welcome Window and hooks up to the Welcome Window View Model.
  /// </summary>
  public interface IWelcomeWindowFactory
  {
    /// <summary>
    /// Creates the welcome window and listens for the App Context Event.
    /// </summary>
    /// <param name="viewModel">The viewmodel to create.</param>
    IWelcomeWindow CreateWelcomeWindow(IWelcomeWindowViewModel viewModel);

    /// <summary>
    /// Closes the window and makes sure it is out of memory.
    /// </summary>
    /// <param name="welcomeWindow">The window that we are cleaning up.</param>
    void CleanupWelcomeWindow(IWelcomeWindow welcomeWindow);
  }
}
