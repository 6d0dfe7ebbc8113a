/*
 * Gathers the timeline's ICommand objects in one place so menus, buttons and hotkeys can bind to
 * them. They cover grouping, revision media, transitions, audio, effects and visual properties,
 * placeholders, clipboard actions at the playhead, duration changes, ripple delete, playback
 * speed, media colour and undo/redo. Besides the commands, it offers two plain checks,
 * CanAdjustAudio and CanRepeatMedia. It also declares an event carrying SelectInMediaBinEventArgs
 * for the select-in-media-bin action.
 */
using System;
using System.Windows.Input;
using WPFCommonFiles;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.Interfaces;
public interface ITimelineCommandProvider
{
	ICommand GroupSelectedItemsCommand { get; }
	ICommand UngroupSelectedItemsCommand { get; }
	ICommand UnpackSelectedRevMediaCommand { get; }
	ICommand ModifyRevMediaCommand { get; }
	ICommand SizeGroupToCustomDimensionsCommand { get; }
	ICommand SeparateAudioAndVideoCommand { get; }
	ICommand ChangeTransitionStyleCommand { get; }
	ICommand ChangeTransitionReverseFlagCommand { get; }
	ICommand GenerateKeystrokesCommand { get; }
	ICommand UndoCommand { get; }
	ICommand RedoCommand { get; }
	ICommand ApplySmartFocusCommand { get; }
	ICommand ApplySmartFocusToTimelineCommand { get; }
	ICommand RemoveAllAnimationsOnSelectedMediaCommand { get; }
	ICommand RemoveAllTransitionsOnSelectedMediaCommand { get; }
	ICommand RemoveSelectedItemsCommand { get; }
	ICommand RemoveAllAudioPointsCommand { get; }
	ICommand SilenceAudioCommand { get; }
	ICommand RestoreAudioCommand { get; }
	ICommand AddAudioKeyframeCommand { get; }
	ICommand CopyVisualPropertiesCommand { get; }
	ICommand PasteVisualPropertiesCommand { get; }
	ICommand CopyEffectsCommand { get; }
	ICommand PasteEffectsCommand { get; }
	ICommand ExtendFrameAtPlayheadCommand { get; }

	/// <summary>
	/// Placeholder commands come in three forms: a plain add, a hotkey add and a
	/// replace-with-placeholder variant.
	/// </summary>
	ICommand AddPlaceholderCommand { get; }
	ICommand AddPlaceholderHotkeyCommand { get; }
	ICommand ReplaceWithPlaceholderCommand { get; }

	ICommand SelectInMediaBinCommand { get; }
	ICommand SizeGroupToCanvasDimensionsCommand { get; }
	ICommand SizeGroupToVisibleDimensionsCommand { get; }
	ICommand ChangeMediaDurationCommand { get; }
	ICommand ChangeMediaDurationAtOffsetCommand { get; }
	ICommand RippleDeleteCommand { get; }
	ICommand PasteAtPlayheadPositionCommand { get; }
	ICommand CutAtPlayheadPositionCommand { get; }
	ICommand CopyAtPlayheadPositionCommand { get; }
	ICommand DuplicateMediaCommand { get; }
	ICommand StitchSelectedItemsCommand { get; }
	/// <summary>
	/// Playback speed is split by direction, with separate modify and decrease commands for reverse
	/// and forward, plus a pause command.
	/// </summary>
	ICommand ModifyReversePlaybackSpeed { get; }
	ICommand PausePlaybackCommand { get; }
	ICommand ModifyForwardPlaybackSpeedCommand { get; }
	ICommand DecreaseReversePlaybackSpeedCommand { get; }
	ICommand DecreaseForwardPlaybackSpeedCommand { get; }
	/// <summary>
	/// These are checks rather than commands. CanRepeatMedia takes the concrete MediaViewModelBase,
	/// not the IMediaViewModel interface.
	/// </summary>
	bool CanAdjustAudio { get; }
	bool CanRepeatMedia(MediaViewModelBase mediaVM);
	/// <summary>
	/// Bypass attribute values are set separately for selected effects and for selected
	/// transitions.
	/// </summary>
	ICommand SetSelectedEffectsBypassAttributeValuesCommand { get; }
	ICommand SetSelectedTransitionsBypassAttributeValuesCommand { get; }

	ICommand SetMediaColorCommand { get; }
	event EventHandler<SelectInMediaBinEventArgs>? SelectInMediaBinClicked;
}
