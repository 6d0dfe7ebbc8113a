using System.Windows.Controls;

namespace CamtasiaRecorder
{
	/// <summary>
	/// Interaction logic for RecorderWindowRecordButton.xaml
	/// </summary>
	public partial class RecorderWindowRecordButton : Button
	{
		/// <summary>
		/// All behaviour of this button is defined in its XAML.
		/// </summary>
		public RecorderWindowRecordButton()
		{
			InitializeComponent();
		}
	}
}
