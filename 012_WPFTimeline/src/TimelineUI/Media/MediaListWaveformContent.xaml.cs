using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;


namespace WPFTimeline.TimelineUI.Media
{
	/// <summary>
	/// Interaction logic for MediaListWaveformContent.xaml
	/// </summary>
	[ExcludeFromCodeCoverage]
	public partial class MediaListWaveformContent : UserControl
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public MediaListWaveformContent()
		{
			// Builds the control from its XAML markup; any member named in the markup is null
			// until this call returns.
			this.InitializeComponent();
		}

	}
}
