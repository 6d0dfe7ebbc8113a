/*
 * Dialog content that creates its own upgrade-prompt view model before loading its markup, and
 * exposes the choice that view model derives from the clicked button.
 */
using WPFCommonFiles.CustomControls;
using WPFCommonFiles.ViewModel;
using WPFSharedFiles.Dialogs;

namespace WPFCamtasia.Library.Library30Upgrading
{
	public partial class Migrate30LibraryPromptDialogContent : ReusableDialogContent
	{
		public Migrate30LibraryPromptDialogContent()
		{
			ViewModel = new Migrate30LibraryPromptViewModel();
			InitializeComponent();
		}

		public UpgradeLibraryChoice Choice
		{
			get { return (ViewModel as Migrate30LibraryPromptViewModel).Choice; }
		}
	}
}
