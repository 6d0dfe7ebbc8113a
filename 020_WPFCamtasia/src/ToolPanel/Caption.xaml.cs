using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using WPFCommonControls;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles;

namespace WPFCamtasia.ToolPanel
{
	public partial class Caption
	{
		/// <summary>
		/// Builds the tree declared in Caption.xaml, including its visual state groups.
		/// </summary>
		public Caption()
		{
			InitializeComponent();
		}

		/// <summary>
		/// A press on the caption (its text included, before the text box takes it) selects the
		/// caption and focuses its text.
		/// </summary>
		private void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			ICommand command = (DataContext as ViewModel.CaptionViewModel)?.SelectAndFocusCaptionCommand;
			if (command != null && command.CanExecute(null))
			{
				command.Execute(null);
			}
		}
	}
}
