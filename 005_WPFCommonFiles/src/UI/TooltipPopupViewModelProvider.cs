/*
 * Builds a fixed set of tooltip popup view models, one for each button, tab or control that binds
 * to them, and republishes them whenever their inputs change. Each view model holds resource text,
 * sometimes combined with the current keyboard shortcut text and sometimes with a help link. The
 * constructor checks its three dependencies and subscribes one handler to two events: shortcut
 * changes and changes to the advanced-tooltip flag. It then builds everything once, so every
 * property is set once construction finishes. Every help link uses one lazily created command,
 * which passes a help topic on to the URL launcher gate.
 */
using System;
using System.Windows.Input;
using InteropDependencies;
using InteropDependencies.ExternalWebAccess;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.Shortcuts;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFElementsRes.Properties;
using WPFSharedFiles.Shortcuts;

namespace WPFCommonFiles.UI
{
	/// <summary>
	/// Views read the tooltips only through the public properties in the region below. Every setter
	/// is private, so only RebuildTooltips replaces them.
	/// </summary>
	public class TooltipPopupViewModelProvider : ViewModelBase, ITooltipPopupViewModelProvider
	{
		/// <summary>
		/// Queried once for each shortcut ID on every rebuild, so the text reflects the bindings
		/// current at that moment. Its ShortcutsChanged event starts a rebuild.
		/// </summary>
		private readonly IShortcutProvider _shortcutProvider;
		/// <summary>
		/// Only GeneralConfig is used. Its ShowAdvancedToolTips value feeds the three media tool
		/// tab tooltips, and its change event starts a rebuild.
		/// </summary>
		private readonly DataTypes.IEditorConfig _editorConfig;
		/// <summary>
		/// Receives every help request made through LaunchOnlineHelp, whether it comes from a
		/// tooltip's help link or from a direct call.
		/// </summary>
		private readonly InteropDependencies.ExternalWebAccess.IUrlLauncherGate _urlLauncherGate;

		/// <summary>
		/// Stays null until OnlineHelpCommand is first read. That first read happens during the
		/// constructor's initial rebuild.
		/// </summary>
		private ICommand _OnlineHelpCommand;

		public TooltipPopupViewModelProvider(
			IShortcutProvider shortcutProvider,
			DataTypes.IEditorConfig editorConfig,
			InteropDependencies.ExternalWebAccess.IUrlLauncherGate urlLauncherGate)
		{
			// The null checks come before the event subscriptions and the first rebuild, because
			// both dereference these fields. A missing dependency therefore fails here with
			// ArgumentNullException.
			_shortcutProvider = shortcutProvider ?? throw new ArgumentNullException("shortcutProvider");
			_editorConfig = editorConfig ?? throw new ArgumentNullException("editorConfig");
			_urlLauncherGate = urlLauncherGate ?? throw new ArgumentNullException("urlLauncherGate");
			// Both events go to the same handler because either change alters text that is fixed
			// when the tooltips are built.
			_shortcutProvider.ShortcutsChanged += OnShortcutsChanged;
			_editorConfig.GeneralConfig.ShowAdvancedToolTipsChanged += OnShortcutsChanged;
			// Must run after all three fields are assigned, because the rebuild reads
			// _shortcutProvider, _editorConfig and, through OnlineHelpCommand, the launcher gate
			// path.
			RebuildTooltips();
		}

		/// <summary>
		/// Ignores sender and arguments and does a full rebuild rather than a targeted update. One
		/// shortcut change therefore renews every property and raises a notification for each.
		/// </summary>
		private void OnShortcutsChanged(object sender, EventArgs e)
		{
			RebuildTooltips();
		}

		/// <summary>
		/// Creates a new TooltipPopupViewModel for every property on each call instead of changing
		/// the existing ones. Because the reference changes, each private setter's SetProperty call
		/// notifies bindings of the change. A popup that already holds the earlier instance keeps
		/// showing the old text until it binds again. The shortcut text and the
		/// ShowAdvancedToolTips flag are read only at this point, so a change of either rebuilds.
		/// </summary>
		private void RebuildTooltips()
		{
			// The single local is reused, but each block creates a fresh instance before filling
			// it, so no two properties share an instance. Each property is assigned only after its
			// text is set, so bindings never see a half-built entry.
			TooltipPopupViewModel viewModel = new TooltipPopupViewModel();

			// PutShortcutsInToolTip receives the base resource text and an array of shortcut view
			// models looked up by ID. Here the array has one element, the library import shortcut.
			viewModel.ToolTip = ToolTipHelper.PutShortcutsInToolTip(Resources.IDS_Tooltip_ImportMediaToLibrary,
				new IShortcut[] {_shortcutProvider.GetShortcutViewModelByID(ShortcutCommandID.ImportToLibrary) });
			LibraryImportButtonToolTipVM = viewModel;

			viewModel = new TooltipPopupViewModel();
			viewModel.ToolTip = ToolTipHelper.PutShortcutsInToolTip(Resources.IDS_Tooltip_ImportMedia,
				new IShortcut[] { _shortcutProvider.GetShortcutViewModelByID(ShortcutCommandID.ImportMedia) });
			MediaBinImportButtonToolTipVM = viewModel;

			// Entries with fixed text skip the shortcut lookup but are still recreated on each
			// rebuild, so they are notified too.
			CaptionOptionsToolTipVM = new TooltipPopupViewModel() { ToolTip = Resources.IDS_Tooltip_Caption_Options };

			CaptionFontToolTipVM = new TooltipPopupViewModel() { ToolTip = Resources.IDS_Tooltip_Caption_FontProperties };

			CaptionADAToolTipVM = new TooltipPopupViewModel() { ToolTip = Resources.IDS_Tooltip_Caption_ADAProperties };

			CaptionDurationToolTipVM = new TooltipPopupViewModel() { ToolTip = Resources.IDS_Tooltip_Caption_Duration };

			CaptionOperationToolTipVM = new TooltipPopupViewModel() { ToolTip = Resources.IDS_Tooltip_Caption_Operation };

			viewModel = new TooltipPopupViewModel();
			viewModel.ToolTip = ToolTipHelper.PutShortcutsInToolTip(Resources.IDS_Tooltip_Properties,
				new IShortcut[] { _shortcutProvider.GetShortcutViewModelByID(ShortcutCommandID.ToggleProperties) });
			// A help-enabled entry sets three values together: ShowHelpLink, the shared
			// OpenHelpCommand, and the HelpTopic of the type that command is declared to take.
			viewModel.ShowHelpLink = true;
			// On the first rebuild, this read of OnlineHelpCommand creates the command. Later
			// rebuilds get the cached instance, so the help-enabled tooltips from every rebuild
			// share one command object.
			viewModel.OpenHelpCommand = OnlineHelpCommand;
			viewModel.HelpTopic = HelpTopics.CamtasiaStudioProperties;
			PropertiesButtonToolTipVM = viewModel;

			viewModel = new TooltipPopupViewModel();
			viewModel.ToolTip = ToolTipHelper.PutShortcutsInToolTip(Resources.IDS_Tooltip_OpenTheHomeWindow,
				new IShortcut[] { _shortcutProvider.GetShortcutViewModelByID(ShortcutCommandID.LaunchHomeWindow) });
			HomeButtonToolTipVM = viewModel;

			viewModel = new TooltipPopupViewModel();
			viewModel.ToolTip = ToolTipHelper.PutShortcutsInToolTip(Resources.IDS_Tooltip_RecordTheScreen,
				new IShortcut[] { _shortcutProvider.GetShortcutViewModelByID(ShortcutCommandID.LaunchRecorder) });
			viewModel.ShowHelpLink = true;
			viewModel.OpenHelpCommand = OnlineHelpCommand;
			viewModel.HelpTopic = HelpTopics.CamtasiaRecordingProperties;
			RecordButtonToolTipVM = viewModel;

			// The share button gets a help link but no shortcut, so its resource text is used
			// exactly as stored.
			ShareButtonToolTipVM = new TooltipPopupViewModel()
				{ ToolTip = Resources.IDS_Tooltip_ProduceAndShare, ShowHelpLink = true, OpenHelpCommand = OnlineHelpCommand,
					HelpTopic = HelpTopics.CamtasiaProducingAndSharing
				};

			viewModel = new TooltipPopupViewModel();
			// Two shortcuts are passed in order: zoom in first, then zoom out.
			viewModel.ToolTip = ToolTipHelper.PutShortcutsInToolTip(Resources.IDS_Tooltip_CanvasOptions,
				new IShortcut[] { _shortcutProvider.GetShortcutViewModelByID(ShortcutCommandID.CanvasZoomIn),
					_shortcutProvider.GetShortcutViewModelByID(ShortcutCommandID.CanvasZoomOut)});
			viewModel.ShowHelpLink = true;
			viewModel.OpenHelpCommand = OnlineHelpCommand;
			viewModel.HelpTopic = HelpTopics.CamtasiaSecondaryCanvasControls;
			CanvasZoomComboToolTipVM = viewModel;

			viewModel = new TooltipPopupViewModel();
			// Three shortcuts are passed in order: decrease speed, pause, then increase speed.
			viewModel.ToolTip = ToolTipHelper.PutShortcutsInToolTip(Resources.IDS_Tooltip_PlaybackSpeed,
				new IShortcut[] { _shortcutProvider.GetShortcutViewModelByID(ShortcutCommandID.DecreasePlaybackSpeed),
					_shortcutProvider.GetShortcutViewModelByID(ShortcutCommandID.PausePlayback),
					_shortcutProvider.GetShortcutViewModelByID(ShortcutCommandID.IncreasePlaybackSpeed)
				});
			PlaybackSpeedIndicatorToolTipVM = viewModel;

			CanvasModeCursorToolTipVM = new TooltipPopupViewModel() { ToolTip = Resources.IDS_Tooltip_Edit };

			CanvasModeCornerPinningToolTipVM = new TooltipPopupViewModel() { ToolTip = Resources.IDS_Tooltip_CornerPin };

			CanvasModePanToolTipVM = new TooltipPopupViewModel() { ToolTip = Resources.IDS_Tooltip_Pan };

			CanvasModeCropToolTipVM = new TooltipPopupViewModel() { ToolTip = Resources.IDS_Tooltip_Crop };

			// Uses the same resource text as ShareButtonToolTipVM, but without the help link or
			// help topic.
			DetachedShareToolTipVM = new TooltipPopupViewModel() { ToolTip = Resources.IDS_Tooltip_ProduceAndShare };

			DetachedFullScreenToolTipVM = new TooltipPopupViewModel() { ToolTip = Resources.IDS_Tooltip_Canvas_Full_Screen };

			viewModel = new TooltipPopupViewModel();
			// Header tooltips for animation tabs combine a shortcut with a help link, in the same
			// shape as the properties button.
			viewModel.ToolTip = ToolTipHelper.PutShortcutsInToolTip(Resources.IDS_ToolTip_AnimationsTab,
				new IShortcut[] { _shortcutProvider.GetShortcutViewModelByID(ShortcutCommandID.ToolAnimations) });
			viewModel.ShowHelpLink = true;
			viewModel.OpenHelpCommand = OnlineHelpCommand;
			viewModel.HelpTopic = HelpTopics.CamtasiaAnimations;
			AnimationsHeaderToolTipVM = viewModel;

			viewModel = new TooltipPopupViewModel();
			viewModel.ToolTip = ToolTipHelper.PutShortcutsInToolTip(Resources.IDS_ToolTip_ZoomNPanTab,
				new IShortcut[] { _shortcutProvider.GetShortcutViewModelByID(ShortcutCommandID.ToolAnimations) });
			viewModel.ShowHelpLink = true;
			viewModel.OpenHelpCommand = OnlineHelpCommand;
			viewModel.HelpTopic = HelpTopics.CamtasiaZoomNPan;
			ZoomNPanHeaderToolTipVM = viewModel;

			// The three cursor effect tab tooltips use fixed resource text with no shortcut and no
			// help link.
			CursorEffectsTabToolTipVM = new TooltipPopupViewModel() { ToolTip = Resources.IDS_Tooltip_Cursor_Effects_Tab };

			LeftClickEffectsTabToolTipVM = new TooltipPopupViewModel() { ToolTip = Resources.IDS_Tooltip_Cursor_Effects_Left_Click_Tab };

			RightClickEffectsTabToolTipVM = new TooltipPopupViewModel() { ToolTip = Resources.IDS_Tooltip_Cursor_Effects_Right_Click_Tab };

			viewModel = new TooltipPopupViewModel();
			// All the annotation tab tooltips below pass the same single AddAnnotation shortcut,
			// so they all show the same key binding next to different text.
			viewModel.ToolTip = ToolTipHelper.PutShortcutsInToolTip(Resources.IDS_Tooltip_Annotation_Tab_Callouts,
				new IShortcut[] { _shortcutProvider.GetShortcutViewModelByID(ShortcutCommandID.AddAnnotation) });
			AnnotationsCalloutsTabToolTipVM = viewModel;

			viewModel = new TooltipPopupViewModel();
			viewModel.ToolTip = ToolTipHelper.PutShortcutsInToolTip(Resources.IDS_Tooltip_Annotation_Tab_Lines_And_Arrows,
				new IShortcut[] { _shortcutProvider.GetShortcutViewModelByID(ShortcutCommandID.AddAnnotation) });
			AnnotationsArrowsAndLinesTabToolTipVM = viewModel;

			viewModel = new TooltipPopupViewModel();
			viewModel.ToolTip = ToolTipHelper.PutShortcutsInToolTip(Resources.IDS_Tooltip_Annotation_Tab_Shapes,
				new IShortcut[] { _shortcutProvider.GetShortcutViewModelByID(ShortcutCommandID.AddAnnotation) });
			AnnotationsShapesTabToolTipVM = viewModel;

			viewModel = new TooltipPopupViewModel();
			viewModel.ToolTip = ToolTipHelper.PutShortcutsInToolTip(Resources.IDS_Tooltip_Annotation_Tab_Special,
				new IShortcut[] { _shortcutProvider.GetShortcutViewModelByID(ShortcutCommandID.AddAnnotation) });
			AnnotationsSpecialTabToolTipVM = viewModel;

			viewModel = new TooltipPopupViewModel();
			viewModel.ToolTip = ToolTipHelper.PutShortcutsInToolTip(Resources.IDS_Tooltip_Annotation_Tab_Special,
				new IShortcut[] { _shortcutProvider.GetShortcutViewModelByID(ShortcutCommandID.AddAnnotation) });
			AnnotationsSketchMotionTabToolTipVM = viewModel;

			// string.Format fills the resource's format item with a fixed literal. No shortcut is
			// looked up for this tab.
			AnnotationsKeystrokeTabToolTipVM = new TooltipPopupViewModel()
				{ ToolTip = string.Format(Resources.IDS_Tooltip_Annotation_Tab_Keystrokes, "Camtasia") };

			// Only the three media tool tabs read ShowAdvancedToolTips, so these are the entries
			// that make the flag's change event worth a rebuild. The helper receives the flag and
			// the shortcut provider itself, so any shortcut lookup happens inside it. The help
			// topic comes from the same ToolMode.
			MediaBinTabToolTipVM = new TooltipPopupViewModel()
			{
				ToolTip = ToolTipHelper.GetToolTipForMediaTools(ToolMode.MediaBin, _editorConfig.GeneralConfig.ShowAdvancedToolTips, _shortcutProvider),
				HelpTopic = ToolTipHelper.GetHelpTopicForMediaTools(ToolMode.MediaBin),
				OpenHelpCommand = OnlineHelpCommand,
				ShowHelpLink = true
			};

			// Built the same way as the media bin tab but with the AssetService mode, so its text
			// and help topic come from the same two helpers.
			AssetServiceTabToolTipVM = new TooltipPopupViewModel()
			{
				ToolTip = ToolTipHelper.GetToolTipForMediaTools(ToolMode.AssetService, _editorConfig.GeneralConfig.ShowAdvancedToolTips, _shortcutProvider),
				HelpTopic = ToolTipHelper.GetHelpTopicForMediaTools(ToolMode.AssetService),
				OpenHelpCommand = OnlineHelpCommand,
				ShowHelpLink = true
			};

			// Built the same way again, with the Library mode.
			LibraryTabToolTipVM = new TooltipPopupViewModel()
			{
				ToolTip = ToolTipHelper.GetToolTipForMediaTools(ToolMode.Library, _editorConfig.GeneralConfig.ShowAdvancedToolTips, _shortcutProvider),
				HelpTopic = ToolTipHelper.GetHelpTopicForMediaTools(ToolMode.Library),
				OpenHelpCommand = OnlineHelpCommand,
				ShowHelpLink = true
			};

			// Fixed resource text only: no shortcut and no help link.
			AudioLevelingToolTipVM = new TooltipPopupViewModel()
			{
				ToolTip = Resources.IDS_Tooltip_Voice_Narration_Auto_Leveling,
			};

			// Undo, redo, cut, copy and paste show fixed resource text, with no shortcut lookup,
			// even though shortcut IDs are used elsewhere in this method.
			UndoButtonToolTipVM = new TooltipPopupViewModel() { ToolTip = Resources.IDS_Tooltip_Undo };

			RedoButtonToolTipVM = new TooltipPopupViewModel() { ToolTip = Resources.IDS_Tooltip_Redo };

			CutButtonToolTipVM = new TooltipPopupViewModel() { ToolTip = Resources.IDS_Tooltip_Cut };

			CopyButtonToolTipVM = new TooltipPopupViewModel() { ToolTip = Resources.IDS_Tooltip_Copy };

			PasteButtonToolTipVM = new TooltipPopupViewModel() { ToolTip = Resources.IDS_Tooltip_Paste };

			viewModel = new TooltipPopupViewModel();
			// Single split shortcut appended to the split text.
			viewModel.ToolTip = ToolTipHelper.PutShortcutsInToolTip(Resources.IDS_Tooltip_Split,
				new IShortcut[] { _shortcutProvider.GetShortcutViewModelByID(ShortcutCommandID.Split) });
			SplitButtonToolTipVM = viewModel;

			viewModel = new TooltipPopupViewModel();
			// Formatting happens first. The result of NeverTranslate("{0}") becomes the first
			// format argument and a fixed literal the second. The formatted string then goes to
			// PutShortcutsInToolTip with the exported-frame shortcut.
			viewModel.ToolTip = ToolTipHelper.PutShortcutsInToolTip(string.Format(Resources.IDS_Tooltip_Add_Export_Frame_To_Playhead, NeverTranslateNS.NeverTranslateClass.NeverTranslate("{0}"), "Camtasia Editor"),
				new IShortcut[] { _shortcutProvider.GetShortcutViewModelByID(ShortcutCommandID.AddExportedFrameToPlayhead) });
			ExportFrameButtonToolTipVM = viewModel;

			// Fixed resource text only.
			ElevationComboBoxToolTipVM = new TooltipPopupViewModel()
			{
				ToolTip = Resources.IDS_Elevation_Tooltip
			};

			// The two generation buttons carry help links but no shortcut text, each with its own
			// help topic.
			GenerateAudioButtonToolTipVM = new TooltipPopupViewModel()
			{
				ToolTip = Resources.IDS_ToolTip_GenerateAudio,
				ShowHelpLink = true,
				OpenHelpCommand = OnlineHelpCommand,
				HelpTopic = HelpTopics.AiGenerateAudioFromScript,
			};

			GenerateScriptButtonToolTipVM = new TooltipPopupViewModel()
			{
				ToolTip = Resources.IDS_ToolTip_GenerateScript,
				ShowHelpLink = true,
				OpenHelpCommand = OnlineHelpCommand,
				HelpTopic = HelpTopics.AiGenerateScript,
			};
		}

		/// <summary>
		/// The ?? operator creates the command on first read and returns the cached instance
		/// afterwards. Its CanExecute delegate returns true in every case, so bound help links are
		/// never disabled by the command.
		/// </summary>
		public ICommand OnlineHelpCommand =>
			_OnlineHelpCommand ?? (_OnlineHelpCommand = new RelayCommand<HelpTopics>(LaunchOnlineHelp, delegate { return true; }));

		/// <summary>
		/// Public, so callers can open help directly as well as through the command. The topic is
		/// passed to the gate unchanged.
		/// </summary>
		public void LaunchOnlineHelp(HelpTopics helpTopic)
		{
			_urlLauncherGate.LaunchOnlineHelp(helpTopic);
		}

		#region Tooltip Providers

		/// <summary>
		/// Each property below follows one pattern: a public getter, and a private setter that
		/// assigns through SetProperty with nameof(...). Using nameof keeps the notified name
		/// matched to the property if it is renamed. RebuildTooltips is the only code that assigns
		/// them.
		/// </summary>
		public TooltipPopupViewModel LibraryImportButtonToolTipVM
		{
			get { return _libraryImportButtonToolTipVM; }
			private set { SetProperty(ref _libraryImportButtonToolTipVM, value, nameof(LibraryImportButtonToolTipVM)); }
		}
		/// <summary>
		/// Every backing field holds the instance from the most recent rebuild. Callers that read
		/// the property earlier keep the older object.
		/// </summary>
		private TooltipPopupViewModel _libraryImportButtonToolTipVM;

		public TooltipPopupViewModel MediaBinImportButtonToolTipVM
		{
			get { return _mediaBinImportButtonToolTipVM; }
			private set { SetProperty(ref _mediaBinImportButtonToolTipVM, value, nameof(MediaBinImportButtonToolTipVM)); }
		}
		private TooltipPopupViewModel _mediaBinImportButtonToolTipVM;

		public TooltipPopupViewModel CaptionOptionsToolTipVM
		{
			get { return _captionOptionsToolTipVM; }
			private set { SetProperty(ref _captionOptionsToolTipVM, value, nameof(CaptionOptionsToolTipVM)); }
		}
		private TooltipPopupViewModel _captionOptionsToolTipVM;

		public TooltipPopupViewModel CaptionFontToolTipVM
		{
			get { return _captionFontToolTipVM; }
			private set { SetProperty(ref _captionFontToolTipVM, value, nameof(CaptionFontToolTipVM)); }
		}
		private TooltipPopupViewModel _captionFontToolTipVM;

		public TooltipPopupViewModel CaptionADAToolTipVM
		{
			get { return _captionADAToolTipVM; }
			private set { SetProperty(ref _captionADAToolTipVM, value, nameof(CaptionADAToolTipVM)); }
		}
		private TooltipPopupViewModel _captionADAToolTipVM;

		public TooltipPopupViewModel CaptionDurationToolTipVM
		{
			get { return _captionDurationToolTipVM; }
			private set { SetProperty(ref _captionDurationToolTipVM, value, nameof(CaptionDurationToolTipVM)); }
		}
		private TooltipPopupViewModel _captionDurationToolTipVM;

		public TooltipPopupViewModel CaptionOperationToolTipVM
		{
			get { return _captionOperationToolTipVM; }
			private set { SetProperty(ref _captionOperationToolTipVM, value, nameof(CaptionOperationToolTipVM)); }
		}
		private TooltipPopupViewModel _captionOperationToolTipVM;

		/// <summary>
		/// The properties button tooltip is one of the entries that combines a shortcut with a help
		/// link.
		/// </summary>
		public TooltipPopupViewModel PropertiesButtonToolTipVM
		{
			get { return _propertiesButtonToolTipVM; }
			private set { SetProperty(ref _propertiesButtonToolTipVM, value, nameof(PropertiesButtonToolTipVM)); }
		}
		private TooltipPopupViewModel _propertiesButtonToolTipVM;

		public TooltipPopupViewModel HomeButtonToolTipVM
		{
			get { return _homeButtonToolTipVM; }
			private set { SetProperty(ref _homeButtonToolTipVM, value, nameof(HomeButtonToolTipVM)); }
		}
		private TooltipPopupViewModel _homeButtonToolTipVM;

		public TooltipPopupViewModel RecordButtonToolTipVM
		{
			get { return _recordButtonToolTipVM; }
			private set { SetProperty(ref _recordButtonToolTipVM, value, nameof(RecordButtonToolTipVM)); }
		}
		private TooltipPopupViewModel _recordButtonToolTipVM;

		public TooltipPopupViewModel ShareButtonToolTipVM
		{
			get { return _shareButtonToolTipVM; }
			private set { SetProperty(ref _shareButtonToolTipVM, value, nameof(ShareButtonToolTipVM)); }
		}
		private TooltipPopupViewModel _shareButtonToolTipVM;

		/// <summary>
		/// Replaced on each rebuild even though its text and help topic never depend on shortcuts
		/// or on the advanced-tooltip flag.
		/// </summary>
		public TooltipPopupViewModel GenerateAudioButtonToolTipVM
		{
			get { return _generateAudioButtonToolTipVM; }
			private set { SetProperty(ref _generateAudioButtonToolTipVM, value, nameof(GenerateAudioButtonToolTipVM)); }
		}
		private TooltipPopupViewModel _generateAudioButtonToolTipVM;

		public TooltipPopupViewModel GenerateScriptButtonToolTipVM
		{
			get { return _generateScriptButtonToolTipVM; }
			private set { SetProperty(ref _generateScriptButtonToolTipVM, value, nameof(GenerateScriptButtonToolTipVM)); }
		}
		private TooltipPopupViewModel _generateScriptButtonToolTipVM;

		public TooltipPopupViewModel CanvasZoomComboToolTipVM
		{
			get { return _canvasZoomComboToolTipVM; }
			private set { SetProperty(ref _canvasZoomComboToolTipVM, value, nameof(CanvasZoomComboToolTipVM)); }
		}
		private TooltipPopupViewModel _canvasZoomComboToolTipVM;

		/// <summary>
		/// Holds text combined with three shortcuts, so a change to any one of those three bindings
		/// shows up here after the next rebuild.
		/// </summary>
		public TooltipPopupViewModel PlaybackSpeedIndicatorToolTipVM
		{
			get { return _playbackSpeedIndicatorToolTipVM; }
			private set { SetProperty(ref _playbackSpeedIndicatorToolTipVM, value, nameof(PlaybackSpeedIndicatorToolTipVM)); }
		}
		private TooltipPopupViewModel _playbackSpeedIndicatorToolTipVM;

		public TooltipPopupViewModel CanvasModeCursorToolTipVM
		{
			get { return _canvasModeCursorToolTipVM; }
			private set { SetProperty(ref _canvasModeCursorToolTipVM, value, nameof(CanvasModeCursorToolTipVM)); }
		}
		private TooltipPopupViewModel _canvasModeCursorToolTipVM;

		public TooltipPopupViewModel CanvasModeCornerPinningToolTipVM
		{
			get { return _canvasModeCornerPinningToolTipVM; }
			private set { SetProperty(ref _canvasModeCornerPinningToolTipVM, value, nameof(CanvasModeCornerPinningToolTipVM)); }
		}
		private TooltipPopupViewModel _canvasModeCornerPinningToolTipVM;

		public TooltipPopupViewModel CanvasModePanToolTipVM
		{
			get { return _canvasModePanToolTipVM; }
			private set { SetProperty(ref _canvasModePanToolTipVM, value, nameof(CanvasModePanToolTipVM)); }
		}
		private TooltipPopupViewModel _canvasModePanToolTipVM;

		public TooltipPopupViewModel CanvasModeCropToolTipVM
		{
			get { return _canvasModeCropToolTipVM; }
			private set { SetProperty(ref _canvasModeCropToolTipVM, value, nameof(CanvasModeCropToolTipVM)); }
		}
		private TooltipPopupViewModel _canvasModeCropToolTipVM;

		public TooltipPopupViewModel DetachedShareToolTipVM
		{
			get { return _detachedShareToolTipVM; }
			private set { SetProperty(ref _detachedShareToolTipVM, value, nameof(DetachedShareToolTipVM)); }
		}
		private TooltipPopupViewModel _detachedShareToolTipVM;

		public TooltipPopupViewModel DetachedFullScreenToolTipVM
		{
			get { return _detachedFullScreenToolTipVM; }
			private set { SetProperty(ref _detachedFullScreenToolTipVM, value, nameof(DetachedFullScreenToolTipVM)); }
		}
		private TooltipPopupViewModel _detachedFullScreenToolTipVM;

		public TooltipPopupViewModel AnimationsHeaderToolTipVM
		{
			get { return _animationsHeaderToolTipVM; }
			private set { SetProperty(ref _animationsHeaderToolTipVM, value, nameof(AnimationsHeaderToolTipVM)); }
		}
		private TooltipPopupViewModel _animationsHeaderToolTipVM;

		public TooltipPopupViewModel ZoomNPanHeaderToolTipVM
		{
			get { return _zoomNPanHeaderToolTipVM; }
			private set { SetProperty(ref _zoomNPanHeaderToolTipVM, value, nameof(ZoomNPanHeaderToolTipVM)); }
		}
		private TooltipPopupViewModel _zoomNPanHeaderToolTipVM;

		public TooltipPopupViewModel CursorEffectsTabToolTipVM
		{
			get { return _cursorEffectsTabToolTipVM; }
			private set { SetProperty(ref _cursorEffectsTabToolTipVM, value, nameof(CursorEffectsTabToolTipVM)); }
		}
		private TooltipPopupViewModel _cursorEffectsTabToolTipVM;

		public TooltipPopupViewModel LeftClickEffectsTabToolTipVM
		{
			get { return _leftClickEffectsTabToolTipVM; }
			private set { SetProperty(ref _leftClickEffectsTabToolTipVM, value, nameof(LeftClickEffectsTabToolTipVM)); }
		}
		private TooltipPopupViewModel _leftClickEffectsTabToolTipVM;

		public TooltipPopupViewModel RightClickEffectsTabToolTipVM
		{
			get { return _rightClickEffectsTabToolTipVM; }
			private set { SetProperty(ref _rightClickEffectsTabToolTipVM, value, nameof(RightClickEffectsTabToolTipVM)); }
		}
		private TooltipPopupViewModel _rightClickEffectsTabToolTipVM;

		/// <summary>
		/// All the annotation tab properties from here through the sketch motion tab carry the
		/// AddAnnotation shortcut text.
		/// </summary>
		public TooltipPopupViewModel AnnotationsCalloutsTabToolTipVM
		{
			get { return _annotationsCalloutsTabToolTipVM; }
			private set { SetProperty(ref _annotationsCalloutsTabToolTipVM, value, nameof(AnnotationsCalloutsTabToolTipVM)); }
		}
		private TooltipPopupViewModel _annotationsCalloutsTabToolTipVM;

		public TooltipPopupViewModel AnnotationsArrowsAndLinesTabToolTipVM
		{
			get { return _annotationsArrowsAndLinesTabToolTipVM; }
			private set { SetProperty(ref _annotationsArrowsAndLinesTabToolTipVM, value, nameof(AnnotationsArrowsAndLinesTabToolTipVM)); }
		}
		private TooltipPopupViewModel _annotationsArrowsAndLinesTabToolTipVM;

		public TooltipPopupViewModel AnnotationsShapesTabToolTipVM
		{
			get { return _annotationsShapesTabToolTipVM; }
			private set { SetProperty(ref _annotationsShapesTabToolTipVM, value, nameof(AnnotationsShapesTabToolTipVM)); }
		}
		private TooltipPopupViewModel _annotationsShapesTabToolTipVM;

		public TooltipPopupViewModel AnnotationsSpecialTabToolTipVM
		{
			get { return _annotationsSpecialTabToolTipVM; }
			private set { SetProperty(ref _annotationsSpecialTabToolTipVM, value, nameof(AnnotationsSpecialTabToolTipVM)); }
		}
		private TooltipPopupViewModel _annotationsSpecialTabToolTipVM;

		public TooltipPopupViewModel AnnotationsSketchMotionTabToolTipVM
		{
			get { return _annotationsSketchMotionTabToolTipVM; }
			private set { SetProperty(ref _annotationsSketchMotionTabToolTipVM, value, nameof(AnnotationsSketchMotionTabToolTipVM)); }
		}
		private TooltipPopupViewModel _annotationsSketchMotionTabToolTipVM;

		/// <summary>
		/// The only annotation tab whose text comes from string.Format rather than from
		/// PutShortcutsInToolTip.
		/// </summary>
		public TooltipPopupViewModel AnnotationsKeystrokeTabToolTipVM
		{
			get { return _annotationsKeystrokeTabToolTipVM; }
			private set { SetProperty(ref _annotationsKeystrokeTabToolTipVM, value, nameof(AnnotationsKeystrokeTabToolTipVM)); }
		}
		private TooltipPopupViewModel _annotationsKeystrokeTabToolTipVM;

		/// <summary>
		/// The media bin, asset service and library tab properties can change text when only the
		/// advanced-tooltip flag changes, because their text is built from that flag.
		/// </summary>
		public TooltipPopupViewModel MediaBinTabToolTipVM
		{
			get { return _mediaBinTabToolTipVM; }
			private set { SetProperty(ref _mediaBinTabToolTipVM, value, nameof(MediaBinTabToolTipVM)); }
		}
		private TooltipPopupViewModel _mediaBinTabToolTipVM;

		public TooltipPopupViewModel AssetServiceTabToolTipVM
		{
			get { return _assetServiceTabToolTipVM; }
			private set { SetProperty(ref _assetServiceTabToolTipVM, value, nameof(AssetServiceTabToolTipVM)); }
		}
		private TooltipPopupViewModel _assetServiceTabToolTipVM;

		public TooltipPopupViewModel LibraryTabToolTipVM
		{
			get { return _libraryTabToolTipVM; }
			private set { SetProperty(ref _libraryTabToolTipVM, value, nameof(LibraryTabToolTipVM)); }
		}
		private TooltipPopupViewModel _libraryTabToolTipVM;

		public TooltipPopupViewModel AudioLevelingToolTipVM
		{
			get { return _audioLevelingToolTipVM; }
			private set { SetProperty(ref _audioLevelingToolTipVM, value, nameof(AudioLevelingToolTipVM)); }
		}
		private TooltipPopupViewModel _audioLevelingToolTipVM;

		/// <summary>
		/// The edit button properties from here through paste hold fixed text, but they still get a
		/// new instance and a notification on every rebuild.
		/// </summary>
		public TooltipPopupViewModel UndoButtonToolTipVM
		{
			get { return _undoButtonToolTipVM; }
			private set { SetProperty(ref _undoButtonToolTipVM, value, nameof(UndoButtonToolTipVM)); }
		}
		private TooltipPopupViewModel _undoButtonToolTipVM;

		public TooltipPopupViewModel RedoButtonToolTipVM
		{
			get { return _redoButtonToolTipVM; }
			private set { SetProperty(ref _redoButtonToolTipVM, value, nameof(RedoButtonToolTipVM)); }
		}
		private TooltipPopupViewModel _redoButtonToolTipVM;

		public TooltipPopupViewModel CutButtonToolTipVM
		{
			get { return _cutButtonToolTipVM; }
			private set { SetProperty(ref _cutButtonToolTipVM, value, nameof(CutButtonToolTipVM)); }
		}
		private TooltipPopupViewModel _cutButtonToolTipVM;

		public TooltipPopupViewModel CopyButtonToolTipVM
		{
			get { return _copyButtonToolTipVM; }
			private set { SetProperty(ref _copyButtonToolTipVM, value, nameof(CopyButtonToolTipVM)); }
		}
		private TooltipPopupViewModel _copyButtonToolTipVM;

		public TooltipPopupViewModel PasteButtonToolTipVM
		{
			get { return _pasteButtonToolTipVM; }
			private set { SetProperty(ref _pasteButtonToolTipVM, value, nameof(PasteButtonToolTipVM)); }
		}
		private TooltipPopupViewModel _pasteButtonToolTipVM;

		public TooltipPopupViewModel SplitButtonToolTipVM
		{
			get { return _splitButtonToolTipVM; }
			private set { SetProperty(ref _splitButtonToolTipVM, value, nameof(SplitButtonToolTipVM)); }
		}
		private TooltipPopupViewModel _splitButtonToolTipVM;

		/// <summary>
		/// Its text passes through string.Format and then through PutShortcutsInToolTip, in that
		/// order.
		/// </summary>
		public TooltipPopupViewModel ExportFrameButtonToolTipVM
		{
			get { return _exportFrameButtonToolTipVM; }
			private set { SetProperty(ref _exportFrameButtonToolTipVM, value, nameof(ExportFrameButtonToolTipVM)); }
		}
		private TooltipPopupViewModel _exportFrameButtonToolTipVM;

		/// <summary>
		/// The last property assigned in the region's order of declaration. Together with the
		/// others above, it is set by the constructor's initial rebuild.
		/// </summary>
		public TooltipPopupViewModel ElevationComboBoxToolTipVM
		{
			get { return _elevationComboBoxToolTipVM; }
			private set { SetProperty(ref _elevationComboBoxToolTipVM, value, nameof(ElevationComboBoxToolTipVM)); }
		}
		private TooltipPopupViewModel _elevationComboBoxToolTipVM;

		#endregion
	}
}
