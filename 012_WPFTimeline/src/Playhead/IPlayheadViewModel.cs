/*
 * Playhead state and navigation. The current position and a selection range are readable as frames
 * or time, but only the frames are settable. It also exposes play state and events for selection,
 * play state and playhead changes. Jumps to the previous or next media, the beginning or end, and
 * single steps each take a selectRange flag and are paired with a Can check. MovePlayheadContext
 * requests are handled in one call, and the nudge actions are exposed as commands.
 */
using System;
using System.Windows.Input;
using InteropDependencies.Timeline;
using WPFCommonFiles;
using TimelinePlayStateEventArgs = InteropDependencies.Timeline.TimelinePlayStateEventArgs;

namespace WPFTimeline.Playhead;
public interface IPlayheadViewModel
{
	long CurrentFrame { get; set; }
	long CurrentTime { get; }
	long SelectionStartFrame { get; set; }
	long SelectionStartTime { get; }
	long SelectionEndFrame { get; set; }
	long SelectionEndTime { get; }
	long SelectionDurationInFrames { get; }

	bool HasPlayheadSelection { get; }
	bool IsPlaying { get; }
	double RightmostPositionPixelOffset { get; }

	event EventHandler<EventArgs> PlayheadSelectionChanged;
	event EventHandler<EventArgs> IsPlayingChanged;
	event EventHandler<PlayHeadEventArgs>? PlayHeadChanged;
	event EventHandler<TimelinePlayStateEventArgs>? PlayStateChanged;
	void HandleMovePlayheadContext(MovePlayheadContext mpContext);
	/// <summary>
	/// Also exposed as AttachSelectionPartsToPlayheadCommand for binding.
	/// </summary>
	void AttachSelectionPartsToPlayhead();
	void PreviousMedia(bool selectRange);
	void NextMedia(bool selectRange);
	bool CanSeekPreviousMedia();
	bool CanSeekNextMedia();
	void SeekToBeginning(bool selectRange);
	void SeekToEnd(bool selectRange);
	bool CanStepBackward();
	bool CanStepForward();
	void StepBackward(bool selectRange);
	void StepForward(bool selectRange);
	bool CanSeekToBeginning();
	bool CanSeekToEnd();
	ICommand NudgeSelectionStartCommand { get; }
	ICommand NudgeSelectionEndCommand { get; }
	ICommand AttachSelectionPartsToPlayheadCommand { get; }
}
