namespace CamtasiaRecorder.RecordingUI
{
	using System.Windows.Controls;
	using System.Windows.Media.Animation;

	/// <summary>
	/// Interaction logic for BlinkingDot.xaml
	/// </summary>
	public partial class BlinkingDot : ContentControl
	{
		/// <summary>
		/// Control content and any blink animation come from BlinkingDot.xaml, loaded by
		/// InitializeComponent.
		/// </summary>
		public BlinkingDot()
		{
			this.InitializeComponent();
		}
	}
}
