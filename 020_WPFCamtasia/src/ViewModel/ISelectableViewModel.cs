/*
 * Contract for a view model with a settable selected flag.
 */
namespace WPFCamtasia.ViewModel
{
    public interface ISelectableViewModel
	{
		bool IsSelected { get; set; }
	}
}
