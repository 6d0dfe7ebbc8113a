/*
 * Exposes an ExpiringSoon flag that is always true; the view model holds no other state.
 */
using WPFCommonViewModel.ViewModel;

namespace WPFCommonFiles.CamtasiaHome.AccountRadiator
{
	public class AskMeLaterLicenseInfoViewModel : ViewModelBase
	{
		public AskMeLaterLicenseInfoViewModel()
		{

		}

		public bool ExpiringSoon => true;
	}
}
