using WPFCommonViewModel.ViewModel;

namespace WPFCommonControls.ViewModels
{
    /// <summary>
    /// The binding source for the guidelines shown while a region is dragged out.
    /// </summary>
    public class GuidelinesViewModel : ViewModelBase
    {
    }
}
