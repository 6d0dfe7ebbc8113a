using System.Windows;

namespace WPFCamtasia.Features.ShotList
{
    /// <summary>
    /// The guide window: a browser on the view model's current url, with the scripting object the
    /// page calls back through.
    /// </summary>
    public partial class ShotListWindow : Window
    {
        private readonly ShotListViewModel _viewModel;

        public ShotListWindow(ShotListViewModel viewModel)
        {
            InitializeComponent();
            _viewModel = viewModel;
            DataContext = viewModel;
            shotListBrowser.LoadCompleted += (sender, e) => _viewModel.IsBrowserLoaded = true;
            _viewModel.TriggerRefresh += (sender, e) => shotListBrowser.Refresh();
            Loaded += (sender, e) => shotListBrowser.Navigate(_viewModel.CurrentURL);
        }

        public void SetObjectForScripting(object scriptingObject)
        {
            shotListBrowser.ObjectForScripting = scriptingObject;
        }
    }
}
