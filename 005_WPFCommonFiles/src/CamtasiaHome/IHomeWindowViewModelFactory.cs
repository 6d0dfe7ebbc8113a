namespace WPFCommonFiles.CamtasiaHome
{
    /// <summary>
    /// Creates the view model of a new home window.
    /// </summary>
    public interface IHomeWindowViewModelFactory
    {
        IHomeWindowViewModel CreateHomeWindowViewModel();
    }
}
