/*
 * Declares one read-only TooltipPopupViewModel property per control tooltip; since this is an
 * interface, adding a tooltip means adding a property here and in every implementing class.
 */
namespace WPFCommonFiles.UI;

public interface ITooltipPopupViewModelProvider
{
    /// <summary>
    /// Import button tooltips for the library and the media bin.
    /// </summary>
    TooltipPopupViewModel LibraryImportButtonToolTipVM { get; }
    TooltipPopupViewModel MediaBinImportButtonToolTipVM { get; }
    /// <summary>
    /// Tooltips for the caption controls, from options through operation.
    /// </summary>
    TooltipPopupViewModel CaptionOptionsToolTipVM { get; }
    TooltipPopupViewModel CaptionFontToolTipVM { get; }
    TooltipPopupViewModel CaptionADAToolTipVM { get; }
    TooltipPopupViewModel CaptionDurationToolTipVM { get; }
    TooltipPopupViewModel CaptionOperationToolTipVM { get; }
    /// <summary>
    /// Tooltips for the main command buttons: properties, home, record and share.
    /// </summary>
    TooltipPopupViewModel PropertiesButtonToolTipVM { get; }
    TooltipPopupViewModel HomeButtonToolTipVM { get; }
    TooltipPopupViewModel RecordButtonToolTipVM { get; }
    TooltipPopupViewModel ShareButtonToolTipVM { get; }
    /// <summary>
    /// Canvas zoom and playback speed tooltips, followed by one tooltip per canvas mode.
    /// </summary>
    TooltipPopupViewModel CanvasZoomComboToolTipVM { get; }
    TooltipPopupViewModel PlaybackSpeedIndicatorToolTipVM { get; }
    TooltipPopupViewModel CanvasModeCursorToolTipVM { get; }
    TooltipPopupViewModel CanvasModeCornerPinningToolTipVM { get; }
    TooltipPopupViewModel CanvasModePanToolTipVM { get; }
    TooltipPopupViewModel CanvasModeCropToolTipVM { get; }
    /// <summary>
    /// Tooltips for the share and full-screen controls of the detached view.
    /// </summary>
    TooltipPopupViewModel DetachedShareToolTipVM { get; }
    TooltipPopupViewModel DetachedFullScreenToolTipVM { get; }
    /// <summary>
    /// Section header tooltips for animations and zoom and pan.
    /// </summary>
    TooltipPopupViewModel AnimationsHeaderToolTipVM { get; }
    TooltipPopupViewModel ZoomNPanHeaderToolTipVM { get; }
    /// <summary>
    /// Tooltips for the three cursor effect tabs.
    /// </summary>
    TooltipPopupViewModel CursorEffectsTabToolTipVM { get; }
    TooltipPopupViewModel LeftClickEffectsTabToolTipVM { get; }
    TooltipPopupViewModel RightClickEffectsTabToolTipVM { get; }
    /// <summary>
    /// One tooltip per annotation tab, from callouts through keystroke.
    /// </summary>
    TooltipPopupViewModel AnnotationsCalloutsTabToolTipVM { get; }
    TooltipPopupViewModel AnnotationsArrowsAndLinesTabToolTipVM { get; }
    TooltipPopupViewModel AnnotationsShapesTabToolTipVM { get; }
    TooltipPopupViewModel AnnotationsSpecialTabToolTipVM { get; }
    TooltipPopupViewModel AnnotationsSketchMotionTabToolTipVM { get; }
    TooltipPopupViewModel AnnotationsKeystrokeTabToolTipVM { get; }
    /// <summary>
    /// Tab tooltips for the media bin, asset service and library.
    /// </summary>
    TooltipPopupViewModel MediaBinTabToolTipVM { get; }
    TooltipPopupViewModel AssetServiceTabToolTipVM { get; }
    TooltipPopupViewModel LibraryTabToolTipVM { get; }
    TooltipPopupViewModel AudioLevelingToolTipVM { get; }
    /// <summary>
    /// Edit command button tooltips, from undo through export frame.
    /// </summary>
    TooltipPopupViewModel UndoButtonToolTipVM { get; }
    TooltipPopupViewModel RedoButtonToolTipVM { get; }
    TooltipPopupViewModel CutButtonToolTipVM { get; }
    TooltipPopupViewModel CopyButtonToolTipVM { get; }
    TooltipPopupViewModel PasteButtonToolTipVM { get; }
    TooltipPopupViewModel SplitButtonToolTipVM { get; }
    TooltipPopupViewModel ExportFrameButtonToolTipVM { get; }
    TooltipPopupViewModel ElevationComboBoxToolTipVM { get; }
}
