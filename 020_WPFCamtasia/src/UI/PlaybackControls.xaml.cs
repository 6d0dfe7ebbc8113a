/*
 * Code-behind that only loads the playback controls' XAML layout.
 */
using System.Windows.Controls;

namespace WPFCamtasia.UI;

public partial class PlaybackControls
{
	public PlaybackControls()
	{
		InitializeComponent();
	}
}
