/*
 * Exposes two commands for changing media duration, either plainly or at an offset.
 */
using System.Windows.Input;

namespace WPFTimeline.MediaDuration;

public interface IMediaDurationModifierViewModel
{
	ICommand ChangeMediaDurationCommand { get; }
	ICommand ChangeMediaDurationAtOffsetCommand { get; }
}
