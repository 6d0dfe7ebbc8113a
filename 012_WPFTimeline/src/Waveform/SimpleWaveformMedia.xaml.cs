using System.Windows;
using WPFTimeline.CustomControls;

namespace WPFTimeline.Waveform
{
	/// <summary>
	/// Interaction logic for SimpleWaveformMedia.xaml
	/// </summary>
	public partial class SimpleWaveformMedia : TimelineMediaViewBase
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public SimpleWaveformMedia()
		{
			// InitializeComponent loads the XAML layout; it must run first in the constructor,
			// before anything touches elements it declares.
			this.InitializeComponent();
		}
	}
}
