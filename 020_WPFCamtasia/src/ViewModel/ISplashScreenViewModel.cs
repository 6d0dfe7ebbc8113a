namespace WPFCamtasia.ViewModel
{
    /// <summary>
    /// The view model of the startup splash window; SplashScreenHelper shows the window only when
    /// its DataContext is one.
    /// </summary>
    public interface ISplashScreenViewModel
    {
    }
}
