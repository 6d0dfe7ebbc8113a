using System.Windows.Controls;

namespace CamtasiaRecorder
{
	/// <summary>
	/// Interaction logic for RecorderWindowControlButtons.xaml
	/// </summary>
	public partial class RecorderWindowControlButtons : StackPanel
	{
		/// <summary>
		/// Layout and bindings come entirely from the XAML.
		/// </summary>
		public RecorderWindowControlButtons()
		{
			InitializeComponent();
		}
	}
}
