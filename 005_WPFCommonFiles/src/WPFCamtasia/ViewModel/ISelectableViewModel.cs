/*
 * Contract for a view model whose selected flag containers read and clear.
 */
namespace WPFCamtasia.ViewModel
{
    public interface ISelectableViewModel
    {
        bool IsSelected { get; set; }
    }
}
