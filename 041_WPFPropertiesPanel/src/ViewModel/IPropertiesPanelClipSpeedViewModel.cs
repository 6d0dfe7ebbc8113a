/*
 * Sets out what the clip speed view model must provide: a visibility flag, the speed value, two
 * frame counts and a state refresh.
 */
namespace WPFPropertiesPanel.ViewModel
{
	public interface IPropertiesPanelClipSpeedViewModel
	{
		bool ShowClipSpeedProperties { get; }
		double ClipSpeedValue { get; set; }
		long ClipSpeedOriginalDurationFrames { get; set; }
		long MediaDurationFrames { get; set; }

		void UpdateClipSpeedState();
	}
}
