using WPFCamtasia.AboutCamtasia;
using WPFSharedFiles.Dialogs;

namespace WPFCamtasia.UI
{
	/// <summary>
	/// Interaction logic for AboutCamtasiaDlg.xaml
	/// </summary>
	public partial class AboutCamtasiaDlg : ReusableDialogContent
	{
		public AboutCamtasiaDlg(AboutCamtasiaDlgViewModel vm)
		{
			InitializeComponent();
			// Set after InitializeComponent, once the XAML-declared elements already exist.
			ViewModel = vm;
		}
	} // End class AboutCamtasiaDlg
} // End namespace WPFCamtasia.UI
