/*
 * Chooses the next view state from the user's profile.
 */
using static UI.ViewModel.LicensingUIViewStates;

namespace UI.Interfaces
{
	public interface IViewStateController
	{
		ViewState NextViewBasedOnUserProfile();
	}
}
