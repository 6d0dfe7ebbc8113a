/*
 * Maps shortcut command IDs and category IDs to display strings for the keyboard-shortcut UI, and
 * throws ShortcutStringException when an ID has no entry. Two private static dictionaries are
 * filled once, when the class is first initialized, from the resource class. The two public lookup
 * methods only read those dictionaries and never change them. Most values are a resource string
 * used as is. The Audiate, Snagit, Snagit-editor and Sketchboard entries are resource templates
 * passed to string.Format with a fixed name argument. Because the text is copied into the
 * dictionaries at initialization, it keeps the resource values and culture in effect at that
 * moment, and a later change of UI culture does not refresh it.
 */
using System;
using System.Collections.Generic;
using NeverTranslateNS;
using WPFCommonFiles.Shortcuts;
using WPFElementsRes.Properties;       // WPFElementsRes.Properties.Resources

namespace WPFCamtasia.Shortcuts;

/// <summary>
/// Exception that might be thrown by the ShortcutStrings class.
/// </summary>
public class ShortcutStringException : Exception
{
	/// <summary>
	/// Construct an empty ShortStringException.
	/// </summary>
	public ShortcutStringException()
	{
	}

	/// <summary>
	/// Construct a ShortcutsStringException.
	/// </summary>
	/// <param name="message">A message describing the exception.</param>
	public ShortcutStringException( string message ) : base( message )
	{
	}

	/// <summary>
	/// Construct an exception that wraps an inner exception.
	/// </summary>
	/// <param name="message">A message describing the exception.</param>
	/// <param name="inner">An exception to wrap.</param>
	public ShortcutStringException( string message, Exception inner ) : base( message, inner )
	{
	}
}


/// <summary>
/// Contains static methods used to retrieve localized UI strings related to keyboard shortcuts.
/// </summary>
public static class ShortcutStrings
{
	/// <summary>
	/// Returns a string describing a shortcut command.
	/// </summary>
	/// <param name="id">The command ID.</param>
	/// <returns>A localized task description for the command.</returns>
	/// <exception cref="ShortcutStringException">If no localized descriptor string could be found.</exception>
	public static string GetCommandString( ShortcutCommandID id )
	{
		// Looks the ID up in the command table with TryGetValue rather than the indexer, so a
		// missing ID never surfaces as KeyNotFoundException; the only failure a caller sees is the
		// ShortcutStringException below. Any command ID without a row in _ShortcutCommandIDTable
		// reaches that throw, so a new command ID needs a matching row there too. Different IDs
		// can return identical text: JumpToNextMarker and NextMarker both map to
		// IDS_Command_NextMarker, and JumpToPreviousMarker and PreviousMarker both map to
		// IDS_Command_PreviousMarker. The returned string therefore can't be used to work back to
		// the ID.
		if ( _ShortcutCommandIDTable.TryGetValue( id, out string localizedValue ) )
			return localizedValue;

		// The message is built from the ID's string form, not from the resource class, so it reads
		// the same in every culture and names the exact ID that lacks a row. An unknown ID gets no
		// null, empty string or fallback text. Code that builds a list of every command must
		// either catch this exception or pass only IDs that are present in the table.
		throw new ShortcutStringException( NeverTranslateClass.NeverTranslate( $"Resource string not found for shortcut command: {id}" ) );
	}

	/// <summary>
	/// Returns a string describing a shortcut category.
	/// </summary>
	/// <param name="id">The category ID.</param>
	/// <returns>A localized description for the category.</returns>
	/// <exception cref="ShortcutStringException">If no localized descriptor string could be found.</exception>
	public static string GetCategoryString( ShortcutCategoryID id )
	{
		// Uses the same TryGetValue pattern as GetCommandString, but against the separate category
		// table. Category IDs and command IDs are kept in independent dictionaries, so an entry in
		// one table says nothing about the other. A category ID with no row in
		// _ShortcutCategoryIDTable always ends in the throw below, even if every command ID has
		// its text.
		if ( _ShortcutCategoryIDTable.TryGetValue( id, out string localizedValue ) )
			return localizedValue;

		// As with commands, the message names the category ID's string form and is not localized.
		// Callers get an exception rather than a placeholder label, so any new category ID needs a
		// row in the table below before it can be shown.
		throw new ShortcutStringException( NeverTranslateClass.NeverTranslate( $"Resource string not found for shortcut category: {id}" ) );
	}

	// ============================ Private members ============================
	static readonly Dictionary<ShortcutCommandID, string> _ShortcutCommandIDTable = new Dictionary<ShortcutCommandID, string>()
	{
		{ ShortcutCommandID.AddCustomAnimation,						Resources.IDS_Command_AddCustomAnimation },
		{ ShortcutCommandID.AddCanvasAnnotation,					Resources.IDS_Command_AddAnnotation },
		{ ShortcutCommandID.AddCaption,								Resources.IDS_Command_AddCaption },
		{ ShortcutCommandID.AddExportedFrameToPlayhead,				Resources.IDS_Command_Add_Exported_Frame_To_Playhead },
		{ ShortcutCommandID.AddMarker,								Resources.IDS_Command_AddMarker },
		{ ShortcutCommandID.AddPlaceholder,							Resources.IDS_Command_AddPlaceholder },
		{ ShortcutCommandID.AddQuiz,								Resources.IDS_Command_AddQuiz },
		{ ShortcutCommandID.AddSelectionToLibrary,					Resources.IDS_Command_AddSelectionToLibrary },
		{ ShortcutCommandID.ApplyLastUsedTransition,				Resources.IDS_Command_AddLastUsedTransition },
		{ ShortcutCommandID.AttachDetachTimelineCanvas,				Resources.IDS_Command_AttachDetach_Timeline},
		{ ShortcutCommandID.CenterCanvas,							Resources.IDS_Command_CenterCanvas },
		{ ShortcutCommandID.CanvasZoomIn,							Resources.IDS_Command_ZoomInOnCanvas },
		{ ShortcutCommandID.CanvasZoomOut,							Resources.IDS_Command_ZoomOutOnCanvas },
		{ ShortcutCommandID.CanvasZoomToFill,						Resources.IDS_Command_ZoomToFillCanvas },
		{ ShortcutCommandID.CanvasZoomTo100,						Resources.IDS_Command_ZoomTo100OnCanvas },
		{ ShortcutCommandID.CloseGroup,								Resources.IDS_Command_CloseGroup },
		{ ShortcutCommandID.DecreaseAVPlaybackSpeed,				Resources.IDS_Command_Decrease_Playback_Speed},
		{ ShortcutCommandID.DecreaseAllTrackHeights,				Resources.IDS_Command_DecreaseTrackHeights },
		{ ShortcutCommandID.DecreaseCaptionDuration,				Resources.IDS_Command_DecreaseCaptionDuration },
		{ ShortcutCommandID.DeselectAllMedia,						Resources.IDS_Command_DeselectAll },
		{ ShortcutCommandID.Duplicate,							    Resources.IDS_Command_Duplicate },
		{ ShortcutCommandID.ExportFrameAs,							Resources.IDS_Command_ExportFrameAs },
		{ ShortcutCommandID.ExportLocalFile,						Resources.IDS_Command_ExportToLocalFile},
		{ ShortcutCommandID.ExportPackage,							Resources.IDS_Command_ExportPackage },
		{ ShortcutCommandID.ExtendFrame,							Resources.IDS_Command_ExtendFrame },
		{ ShortcutCommandID.Group,									Resources.IDS_Command_Group },

		{ ShortcutCommandID.ImportIntoMediaBin,						Resources.IDS_Command_ImportIntoMediaBin },
		{ ShortcutCommandID.ImportPackage,							Resources.IDS_Command_ImportPackage },
		{ ShortcutCommandID.ImportIntoLibrary,						Resources.IDS_Command_ImportToLibrary },
		{ ShortcutCommandID.IncreaseAVPlaybackSpeed,				Resources.IDS_Command_Increase_Playback_Speed },
		{ ShortcutCommandID.IncreaseAllTrackHeights,				Resources.IDS_Command_IncreaseTrackHeights },
		{ ShortcutCommandID.IncreaseCaptionDuration,				Resources.IDS_Command_IncreaseCaptionDuration },
		{ ShortcutCommandID.JumpToNextAnimation,					Resources.IDS_Command_JumpToNextAnimation },
		{ ShortcutCommandID.JumpToNextMarker,						Resources.IDS_Command_NextMarker },
		{ ShortcutCommandID.JumpToNextQuiz,							Resources.IDS_Command_NextQuiz },
		{ ShortcutCommandID.JumpToPreviousAnimation,				Resources.IDS_Command_JumpToPreviousAnimation },
		{ ShortcutCommandID.SelectNextMarker,						Resources.IDS_Command_SelectNextMarker},
		{ ShortcutCommandID.SelectPreviousMarker,					Resources.IDS_Command_SelectPreviousMarker},
		{ ShortcutCommandID.JumpToPreviousMarker,					Resources.IDS_Command_PreviousMarker },
		{ ShortcutCommandID.JumpToPreviousQuiz,						Resources.IDS_Command_PreviousQuiz },
		{ ShortcutCommandID.ExtendSelectionToBeginning,				Resources.IDS_Command_ExtendSelectionToTimelineBeginning },
		{ ShortcutCommandID.JumpToBeginning,						Resources.IDS_Command_JumpToBeginningOfTimeline },
		{ ShortcutCommandID.ExtendSelectionToEnd,					Resources.IDS_Command_ExtendSelectionToTimelineEnd },
		{ ShortcutCommandID.JumpToEnd,								Resources.IDS_Command_JumpToEndOfTimeline },
		{ ShortcutCommandID.LaunchAudiate,                          string.Format( Resources.IDS_Command_LaunchAudiate, "Audiate" ) },
		{ ShortcutCommandID.LaunchRecentHomeScreen,					Resources.IDS_Command_LaunchHomeWindow },
		{ ShortcutCommandID.LaunchPreferencesDialog,				Resources.IDS_Command_LaunchPreferencesDialog },
		{ ShortcutCommandID.LaunchCaptureApp,						Resources.IDS_Command_LaunchRecorder },
		{ ShortcutCommandID.LaunchSnagit,                           string.Format( Resources.IDS_Command_LaunchSnagit, "Camtasia Snagit" ) },
        { ShortcutCommandID.LaunchSnagitForEditor,                  string.Format( Resources.IDS_Edit_Image_In_Snagit, "Camtasia Snagit" ) },
        { ShortcutCommandID.ExtendSelectionToNextClip,				Resources.IDS_Command_ExtendSelectionToNextClip },
		{ ShortcutCommandID.MovePlayheadToNextClip,					Resources.IDS_Command_MovePlayheadToNextClip },
		{ ShortcutCommandID.SelectionRangeRight,					Resources.IDS_Command_ExtendSelectionRangeRight },
		{ ShortcutCommandID.SelectionRangeLeft,						Resources.IDS_Command_ExtendSelectionRangeLeft },
		{ ShortcutCommandID.OpenGroup,								Resources.IDS_Command_OpenGroup },
		{ ShortcutCommandID.PauseAVPlayback,						Resources.IDS_Command_Pause_Playback},
		{ ShortcutCommandID.ExtendSelectionToPreviousClip,			Resources.IDS_Command_ExtendSelectionToPreviousClip },
		{ ShortcutCommandID.MovePlayheadToPreviousClip,				Resources.IDS_Command_MovePlayheadToPreviousClip },
		{ ShortcutCommandID.RemoveAllStitches,						Resources.IDS_Command_Remove_All_Stitches},
		{ ShortcutCommandID.RevertVideoToPlaceholder,				Resources.IDS_Command_Convert_To_Placeholder},
		{ ShortcutCommandID.RestoreAudio,							Resources.IDS_Command_RestoreAudio},
		{ ShortcutCommandID.AddAudioKeyframe,						Resources.IDS_Command_AddAudioKeyframe},
		{ ShortcutCommandID.SyncMedia,								Resources.IDS_Command_SyncMedia},
		{ ShortcutCommandID.RippleDelete,							Resources.IDS_Command_RippleDelete},
		{ ShortcutCommandID.SelectAllMediaToLeft,					Resources.IDS_Command_SelectAllMediaToLeft},
		{ ShortcutCommandID.SelectAllMediaToRight,					Resources.IDS_Command_SelectAllMediaToRight},
		{ ShortcutCommandID.SelectAllMediaAtPlayhead,				Resources.IDS_Command_SelectAllMediaAtPlayhead},
		{ ShortcutCommandID.SelectFirstOrNextMediaAtPlayhead,		Resources.IDS_Command_SelectFirstOrNextMediaAtPlayhead},
		{ ShortcutCommandID.SelectPrecedingMedia,					Resources.IDS_Command_SelectPrecedingMedia},
		{ ShortcutCommandID.SelectSucceedingMedia,					Resources.IDS_Command_SelectSucceedingMedia},
		{ ShortcutCommandID.ShiftDecreaseAVPlaybackSpeed,			Resources.IDS_Command_Shift_Decrease_Playback_Speed},
		{ ShortcutCommandID.ShiftIncreaseAVPlaybackSpeed,			Resources.IDS_Command_Shift_Increase_Playback_Speed},
		{ ShortcutCommandID.ShowHideMarkers,						Resources.IDS_Command_ShowHideMarkers },
		{ ShortcutCommandID.ShowHideQuizzes,						Resources.IDS_Command_ShowHideQuizzes },
		{ ShortcutCommandID.ShowHideTranscript,						Resources.IDS_Command_ShowHideTranscript },
		{ ShortcutCommandID.SilenceAudio,							Resources.IDS_Command_SilenceAudio},
		{ ShortcutCommandID.SplitAllTracksAtPlayhead,				Resources.IDS_Command_SplitAllTracksAtPlayhead },
		{ ShortcutCommandID.SplitSelectedMedia,						Resources.IDS_Command_SplitSelectedMedia },
		{ ShortcutCommandID.StepBackward,							Resources.IDS_Command_StepBackwardOnTimeline },
		{ ShortcutCommandID.StepForward,							Resources.IDS_Command_StepForwardOnTimeline },
		{ ShortcutCommandID.StitchSelectedMedia,					Resources.IDS_Command_StitchSelectedMedia},
		{ ShortcutCommandID.TimelineCaretReturn,					Resources.IDS_Command_ReturnPlayhead },
		{ ShortcutCommandID.ZoomIn,									Resources.IDS_Command_ZoomIn },
		{ ShortcutCommandID.ZoomOut,								Resources.IDS_Command_ZoomOut },
		{ ShortcutCommandID.ZoomToFit,								Resources.IDS_Command_ZoomToFit },
		{ ShortcutCommandID.ZoomToMax,								Resources.IDS_Command_ZoomToMax },
		{ ShortcutCommandID.ZoomToSelection,						Resources.IDS_Command_ZoomToSelection },

		{ ShortcutCommandID.ShowHideCanvasRuler,					Resources.IDS_Command_ShowHideCanvasRuler },
		{ ShortcutCommandID.EnableDisableCanvasSnapping,			Resources.IDS_Command_EnableDisableCanvasSnapping },
		{ ShortcutCommandID.StartStopVoiceRecording,				Resources.IDS_Command_StartStopVoiceRecording },
		{ ShortcutCommandID.ShowHideProperties,						Resources.IDS_Command_ShowHidePropertiesPanel },
		{ ShortcutCommandID.ShowHideTools,							Resources.IDS_Command_ShowHideToolsPanel },
		{ ShortcutCommandID.OpenAnimationsTab,						Resources.IDS_Command_OpenAnimationsTab }, 
		{ ShortcutCommandID.OpenAnnotationsTab,						Resources.IDS_Command_OpenAnnotationsTab },
		{ ShortcutCommandID.OpenAudioEffectsTab,					Resources.IDS_Command_OpenAudioEffectsTab },
		{ ShortcutCommandID.OpenBehaviorsTab,						Resources.IDS_Command_OpenBehaviorsTab },
		{ ShortcutCommandID.OpenCaptions,							Resources.IDS_Command_OpenCaptionsTab },
		{ ShortcutCommandID.OpenCursorEffectsTab,					Resources.IDS_Command_OpenCursorEffectsTab },
		{ ShortcutCommandID.OpenFavoritesTab,						Resources.IDS_Command_OpenFavoritesTab },
		{ ShortcutCommandID.OpenMediaTab,							Resources.IDS_Command_OpenMediaTab },
		{ ShortcutCommandID.OpenSketchboardTab,						string.Format( Resources.IDS_Command_OpenAssetServiceTab, "Camtasia") },
		{ ShortcutCommandID.OpenLibraryTab,							Resources.IDS_Command_OpenLibraryTab },
		{ ShortcutCommandID.OpenTransitionsTab,						Resources.IDS_Command_OpenTransitionsTab },
		{ ShortcutCommandID.OpenVideoEffectsTab,					Resources.IDS_Command_OpenVisualEffectsTab },
		{ ShortcutCommandID.OpenVoiceNarrationTab,					Resources.IDS_Command_OpenNarrationTab },
		{ ShortcutCommandID.Ungroup,								Resources.IDS_Command_Ungroup },
		{ ShortcutCommandID.JumpToSpecificTime,                     Resources.IDS_Command_JumpToSpecificTime },
        { ShortcutCommandID.CopyProperties,                         Resources.IDS_Command_CopyProperties },
        { ShortcutCommandID.PasteProperties,                        Resources.IDS_Command_PasteProperties },
        { ShortcutCommandID.CopyAppliedEffects,                     Resources.IDS_Command_CopyEffects },
        { ShortcutCommandID.PasteAppliedEffects,                    Resources.IDS_Command_PasteEffects },

		{ ShortcutCommandID.New,									Resources.IDS_Command_New },
		{ ShortcutCommandID.Open,									Resources.IDS_Command_Open },
		{ ShortcutCommandID.Save,									Resources.IDS_Command_Save },
		{ ShortcutCommandID.SaveAs,									Resources.IDS_Command_SaveAs },
		{ ShortcutCommandID.Print,									Resources.IDS_Command_Print },
		{ ShortcutCommandID.Cut,									Resources.IDS_Command_Cut },
		{ ShortcutCommandID.Copy,									Resources.IDS_Command_Copy },
		{ ShortcutCommandID.Paste,									Resources.IDS_Command_Paste },
		{ ShortcutCommandID.Delete,									Resources.IDS_Command_Delete },
		{ ShortcutCommandID.SelectAll,								Resources.IDS_Command_SelectAll },
		{ ShortcutCommandID.Copylook,								Resources.IDS_Command_Copylook },
		{ ShortcutCommandID.ToggleMenuBar,							Resources.IDS_Command_ToggleMenuBar },
		{ ShortcutCommandID.ToggleToolbar,							Resources.IDS_Command_ToggleToolbar },
		{ ShortcutCommandID.ResetToolbarPositions,					Resources.IDS_Command_ResetToolbarPositions },
		{ ShortcutCommandID.ToggleTimeline,							Resources.IDS_Command_ToggleTimeline },
		{ ShortcutCommandID.ToggleAssetSearch,						Resources.IDS_Command_ToggleAssetSearch },
		{ ShortcutCommandID.ToggleMediabin,							Resources.IDS_Command_ToggleMediabin },
		{ ShortcutCommandID.ToggleClipProps,						Resources.IDS_Command_ToggleClipProps },
		{ ShortcutCommandID.ToggleProjProps,						Resources.IDS_Command_ToggleProjProps },
		{ ShortcutCommandID.ToggleStatusbar,						Resources.IDS_Command_ToggleStatusbar },
		{ ShortcutCommandID.ToggleNotes,							Resources.IDS_Command_ToggleNotes },
		{ ShortcutCommandID.ToggleCalloutsBin,						Resources.IDS_Command_ToggleCalloutsBin },
		{ ShortcutCommandID.ToggleSceneTransitionsBin,				Resources.IDS_Command_ToggleSceneTransitionsBin },
		{ ShortcutCommandID.ToggleAnimationsBin,					Resources.IDS_Command_ToggleAnimationsBin },
		{ ShortcutCommandID.ToggleAudioEffectsBin,					Resources.IDS_Command_ToggleAudioEffectsBin },
		{ ShortcutCommandID.TogglePluginsBin,						Resources.IDS_Command_TogglePluginsBin },
		{ ShortcutCommandID.ToggleLibrariesBin,						Resources.IDS_Command_ToggleLibrariesBin },
		{ ShortcutCommandID.ToggleVideoScreenContents,				Resources.IDS_Command_ToggleVideoScreenContents },
		{ ShortcutCommandID.Fullscreen,								Resources.IDS_Command_Fullscreen },
		{ ShortcutCommandID.FitToScreen,							Resources.IDS_Command_FitToScreen },
		{ ShortcutCommandID.ToggleAudiate,							Resources.IDS_Command_ToggleAudiate },
		{ ShortcutCommandID.ToggleCropMode,							Resources.IDS_Command_ToggleCropMode },
		{ ShortcutCommandID.ToggleMaskMode,							Resources.IDS_Command_ToggleMaskMode },
		{ ShortcutCommandID.FitToWidth,								Resources.IDS_Command_FitToWidth },
		{ ShortcutCommandID.FitToHeight,							Resources.IDS_Command_FitToHeight },
		{ ShortcutCommandID.ProjectRecordClip,						Resources.IDS_Command_ProjectRecordClip },
		{ ShortcutCommandID.ProjectImportMedia,						Resources.IDS_Command_ProjectImportMedia },
		{ ShortcutCommandID.ProjectImportContent,					Resources.IDS_Command_ProjectImportContent },
		{ ShortcutCommandID.ProjectRecordScreenOnly,				Resources.IDS_Command_ProjectRecordScreenOnly },
		{ ShortcutCommandID.FindInMediaBin,							Resources.IDS_Command_FindInMediaBin },
		{ ShortcutCommandID.ReplaceClip,							Resources.IDS_Command_ReplaceClip },
		{ ShortcutCommandID.ClipReplaceCropAnnotations,				Resources.IDS_Command_ClipReplaceCropAnnotations },
		{ ShortcutCommandID.EditAudioSlideshow,						Resources.IDS_Command_EditAudioSlideshow },
		{ ShortcutCommandID.ExportCursorEffectsToMouseLight,		Resources.IDS_Command_ExportCursorEffectsToMouseLight },
		{ ShortcutCommandID.ClosedCaptionEditor,					Resources.IDS_Command_ClosedCaptionEditor },
		{ ShortcutCommandID.RemoveVideoNoise,						Resources.IDS_Command_RemoveVideoNoise },
		{ ShortcutCommandID.RemoveBackgroundNoise,					Resources.IDS_Command_RemoveBackgroundNoise },
		{ ShortcutCommandID.AutoColorAdjust,						Resources.IDS_Command_AutoColorAdjust },
		{ ShortcutCommandID.ToggleCursorEffectMode,					Resources.IDS_Command_ToggleCursorEffectMode },
		{ ShortcutCommandID.SeparateAudioVideo,						Resources.IDS_Command_SeparateAudioVideo },
		{ ShortcutCommandID.GroupClips,								Resources.IDS_Command_GroupClips },
		{ ShortcutCommandID.UngroupClips,							Resources.IDS_Command_UngroupClips },
		{ ShortcutCommandID.StitchClips,							Resources.IDS_Command_StitchClips },
		{ ShortcutCommandID.UnstitchClips,							Resources.IDS_Command_UnstitchClips },
		{ ShortcutCommandID.AddAudioPoint,							Resources.IDS_Command_AddAudioPoint },
		{ ShortcutCommandID.RemoveAudioPoints,						Resources.IDS_Command_RemoveAudioPoints },
		{ ShortcutCommandID.ClipSpeed,								Resources.IDS_Command_ClipSpeed },
		{ ShortcutCommandID.FreezeFrame,							Resources.IDS_Command_FreezeFrame },
		{ ShortcutCommandID.DetachCursor,							Resources.IDS_Command_DetachCursor },
		{ ShortcutCommandID.MuteClip,								Resources.IDS_Command_MuteClip },
		{ ShortcutCommandID.AdjustClipVolume,						Resources.IDS_Command_AdjustClipVolume },
		{ ShortcutCommandID.SkipBack,								Resources.IDS_Command_SkipBack },
		{ ShortcutCommandID.SkipForward,							Resources.IDS_Command_SkipForward },
		{ ShortcutCommandID.FrameBack,								Resources.IDS_Command_FrameBack },
		{ ShortcutCommandID.FrameForward,							Resources.IDS_Command_FrameForward },
		{ ShortcutCommandID.OpenPlay,								Resources.IDS_Command_OpenPlay },
		{ ShortcutCommandID.SplitClip,								Resources.IDS_Command_SplitClip },
		{ ShortcutCommandID.SelectNone,								Resources.IDS_Command_SelectNone },
		{ ShortcutCommandID.MarkIn,									Resources.IDS_Command_MarkIn },
		{ ShortcutCommandID.MarkOut,								Resources.IDS_Command_MarkOut },
		{ ShortcutCommandID.ClearInOut,								Resources.IDS_Command_ClearInOut },
		{ ShortcutCommandID.Undo,									Resources.IDS_Command_Undo },
		{ ShortcutCommandID.Redo,									Resources.IDS_Command_Redo },
		{ ShortcutCommandID.AddVideoSeparator,						Resources.IDS_Command_AddVideoSeparator },
		{ ShortcutCommandID.Deactivate,								Resources.IDS_Command_Deactivate },
		{ ShortcutCommandID.AddClipAnnot,							Resources.IDS_Command_AddClipAnnot },
		{ ShortcutCommandID.SetNextClipMute,						Resources.IDS_Command_SetNextClipMute },
		{ ShortcutCommandID.AddCallout,								Resources.IDS_Command_AddCallout },
		{ ShortcutCommandID.NextMarker,								Resources.IDS_Command_NextMarker },
		{ ShortcutCommandID.PreviousMarker,							Resources.IDS_Command_PreviousMarker },
		{ ShortcutCommandID.EditMarker,								Resources.IDS_Command_EditMarker },
		{ ShortcutCommandID.PropertiesMarker,						Resources.IDS_Command_PropertiesMarker },
		{ ShortcutCommandID.DecXCoord,								Resources.IDS_Command_DecXCoord },
		{ ShortcutCommandID.DecYCoord,								Resources.IDS_Command_DecYCoord },
		{ ShortcutCommandID.IncXCoord,								Resources.IDS_Command_IncXCoord },
		{ ShortcutCommandID.IncYCoord,								Resources.IDS_Command_IncYCoord },
		{ ShortcutCommandID.DecWidth,								Resources.IDS_Command_DecWidth },
		{ ShortcutCommandID.DecHeight,								Resources.IDS_Command_DecHeight },
		{ ShortcutCommandID.IncWidth,								Resources.IDS_Command_IncWidth },
		{ ShortcutCommandID.IncHeight,								Resources.IDS_Command_IncHeight },
		{ ShortcutCommandID.OpenShareDialog,						Resources.IDS_Command_OpenShareDialog },
		{ ShortcutCommandID.Publish,								Resources.IDS_Command_Publish },
		{ ShortcutCommandID.PublishTSCC,							Resources.IDS_Command_PublishTSCC },
		{ ShortcutCommandID.AddMultipleChoiceQuiz,					Resources.IDS_Command_AddMultipleChoiceQuiz },
		{ ShortcutCommandID.AddChooseOptionsSurvey,					Resources.IDS_Command_AddChooseOptionsSurvey },
		{ ShortcutCommandID.AddTrueFalseQuiz,						Resources.IDS_Command_AddTrueFalseQuiz },
		{ ShortcutCommandID.AddCheckBoxSurvey,						Resources.IDS_Command_AddCheckBoxSurvey },
		{ ShortcutCommandID.AddLikertQuiz,							Resources.IDS_Command_AddLikertQuiz },
		{ ShortcutCommandID.AddFillInTheBlankQuiz,					Resources.IDS_Command_AddFillInTheBlankQuiz },
		{ ShortcutCommandID.AddShortAnswerQuiz,						Resources.IDS_Command_AddShortAnswerQuiz },
		{ ShortcutCommandID.AddMatchingQuiz,						Resources.IDS_Command_AddMatchingQuiz },
		{ ShortcutCommandID.AddMultipleAnswerQuiz,					Resources.IDS_Command_AddMultipleAnswerQuiz },
		{ ShortcutCommandID.AddInsertSurvey,						Resources.IDS_Command_AddInsertSurvey },
		{ ShortcutCommandID.AddTextSurvey,							Resources.IDS_Command_AddTextSurvey },
		{ ShortcutCommandID.Stop,									Resources.IDS_Command_Stop },
		{ ShortcutCommandID.Pause,									Resources.IDS_Command_Pause },
    };

	/// <summary>
	/// Both tables are built by collection initializers, which call Add once per row. A repeated
	/// key throws ArgumentException while the class initializes, and the same happens if a resource
	/// property or a string.Format call in the command table throws (for example FormatException
	/// when a template has a format item beyond the single argument). Any of these failures turns
	/// into a TypeInitializationException on the first use of either lookup method, after which
	/// neither method can be used. Check both tables for duplicate keys when adding rows.
	/// </summary>
	static readonly Dictionary<ShortcutCategoryID, string> _ShortcutCategoryIDTable = new Dictionary<ShortcutCategoryID, string>()
	{
		{ ShortcutCategoryID.AnimationAndEffects,					Resources.IDS_CommandCategory_AnimationAndEffects },
		{ ShortcutCategoryID.CanvasOptions,							Resources.IDS_CommandCategory_CanvasOptions },
		{ ShortcutCategoryID.ProgramOptions,						Resources.IDS_CommandCategory_ProgramOptions },
		{ ShortcutCategoryID.ProjectOptions,						Resources.IDS_CommandCategory_ProjectOptions },
		{ ShortcutCategoryID.TimelineEditing,						Resources.IDS_CommandCategory_TimelineEditing },
		{ ShortcutCategoryID.TimelineNavigation,					Resources.IDS_CommandCategory_TimelineNavigation },
		{ ShortcutCategoryID.Captions,								Resources.IDS_CommandCategory_Captions },
		{ ShortcutCategoryID.TimelineTrayOptions,					Resources.IDS_CommandCategory_Timeline_Tray_Options },
		{ ShortcutCategoryID.LibraryOptions,						Resources.IDS_CommandCategory_LibraryOptions },
		{ ShortcutCategoryID.File,									Resources.IDS_CommandCategory_File },
		{ ShortcutCategoryID.Edit,									Resources.IDS_CommandCategory_Edit },
		{ ShortcutCategoryID.View,									Resources.IDS_CommandCategory_View },
		{ ShortcutCategoryID.Project,								Resources.IDS_CommandCategory_Project },
		{ ShortcutCategoryID.Clip,									Resources.IDS_CommandCategory_Clip },
		{ ShortcutCategoryID.Timeline,								Resources.IDS_CommandCategory_Timeline },
		{ ShortcutCategoryID.Production,							Resources.IDS_CommandCategory_Production },
		{ ShortcutCategoryID.Quiz_Survey,							Resources.IDS_CommandCategory_Quiz_Survey },
		{ ShortcutCategoryID.Recording,								Resources.IDS_CommandCategory_Recording },
	};
}
