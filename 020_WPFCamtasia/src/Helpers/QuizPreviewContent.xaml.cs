/*
 * Dialog content that previews a quiz: the constructor hands the quiz URL to a new view model
 * before loading its XAML layout.
 */
using WPFCommonFiles.ViewModel;

namespace WPFCamtasia.Helpers
{
	public partial class QuizPreviewContent : WPFSharedFiles.Dialogs.ReusableDialogContent
	{
		//-------------------------------------------------------------------------------------
		// C'TOR/D'TOR
		//-------------------------------------------------------------------------------------
		#region C'tor/D'tor
		public QuizPreviewContent(string quizURL)
		{
			// The view model is created before the XAML is loaded, so it already exists while the
			// layout is built.
			ViewModel = new QuizPreviewWndViewModel(quizURL);
			 
			InitializeComponent();
		}
		#endregion
	}
}
