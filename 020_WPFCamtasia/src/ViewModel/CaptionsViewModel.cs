/*
 * Keeps an observable list of caption view models in step with a captions gate and exposes the
 * commands a caption editor binds to: navigation, merging, splitting, duration changes, looping
 * playback, sync, import, export, speech-to-text and delete-all. The gate's events insert, remove,
 * move and update entries by keyframe id. The commands mostly call back into the gate and wait for
 * its events to change the list. Selection is taken from the timeline caption manager and applied
 * only while the captions tool is active and playback is stopped or a sync is running. Looping and
 * sync state decide which commands are enabled and which caption mode each entry shows, and
 * CleanUp must be called to detach every handler the constructor attaches.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using InteropDependencies;
using InteropDependencies.ApplicationInfo;
using InteropDependencies.Captions;
using InteropDependencies.ExternalWebAccess;
using InteropDependencies.Project;
using InteropDependencies.Timeline;
using Microsoft.Win32;
using NeverTranslateNS;
using SharedManagedTypes;
using SharedManagedTypes.SupportedFileExtensions;
using Theming.Colors;
using WPFCamtasia.Helpers;
using WPFCamtasia.UI;
using WPFCommonControls;
using WPFCommonFiles;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Dialogs;
using WPFCommonFiles.Fonts;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.Interfaces;
using IFontLoader = WPFCommonFiles.Interfaces.IFontLoader;
using WPFCommonFiles.ProjectEditRate;
using WPFCommonFiles.Shortcuts;
using WPFCommonFiles.ViewModel;
using WPFCommonViewModel;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFSharedFiles;
using WPFSharedFiles.Dialogs;
using WPFSharedFiles.Paths;
using WPFSharedFiles.Performance;
using WPFSharedFiles.Services;
using WPFTimeline.Dialogs;
using WPFTimeline.ViewModel.CaptionViewModel;
using Size = System.Windows.Size;
using IProgramInfoGate = InteropDependencies.ApplicationInfo.IProgramInfoGate;
using IUrlLauncherGate = InteropDependencies.ExternalWebAccess.IUrlLauncherGate;
using SpeechToTextOption = InteropDependencies.SpeechToText.SpeechToTextOption;
using TimelinePlayStateEventArgs = InteropDependencies.Timeline.TimelinePlayStateEventArgs;
using ToolMode = InteropDependencies.ToolMode;

namespace WPFCamtasia.ViewModel
{
	public class CaptionsViewModel : ViewModelBase, ITextWrapper, IControlCommandCombinerProvider, ICaptionsViewModel
	{
		/// <summary>
		/// Looping goes through two steps. A Request state is set when a loop is asked for, and
		/// PlayStateChangedHandler turns it into Single or Repeat once the player reports that it
		/// is playing.
		/// </summary>
		public enum LoopState
		{
			None,
			RequestSingle,
			RequestRepeat,
			Single,
			Repeat
		}

		private readonly IEditorInterop _editorInterop;

		private readonly ICaptionsGate _captionsGate;

		private readonly IProgramInfoGate _programInfoGate;

		private readonly IUrlLauncherGate _urlLauncherGate;

		private readonly ISpeechToTextGate _speechToTextGate;

		private readonly IPlayerProvider _playerProvider;

		private readonly IToolSwitcher _toolSwitcher;

		private readonly IEditorConfig _editorConfig;

		private readonly ICaptionSyncer _captionSyncer;

		private readonly IEnabledState _enabledState;

		private readonly IControlCommandCombiner _controlCommandCombiner;

		private readonly ICaptionManager _timelineCaptionManager;

		private readonly ISupportedCaptionFileExtensions _supportedCaptionFileExtensions;

		private readonly IClosedCaptionAnalyticsEventTracker _closedCaptionAnalyticsEventTracker;

		private readonly IDispatcherService _dispatcherService;

		private readonly IReusableDialogWrapper _reusableDialogWrapper;

		private readonly ISaveFileDialogWrapper _saveFileDialogWrapper;

		/// <summary>
		/// While true, SetSelectedCaption returns early, so gate selection callbacks do not replace
		/// the selection during a looping AddCaption or SelectCaption.
		/// </summary>
		private bool _suppressSelectedCaptionChange;

		/// <summary>
		/// Cached result of UpdateShouldUpdateSelectionAndAddAfter; SetSelectedCaption ignores
		/// timeline selection while it is false.
		/// </summary>
		private bool _updateSelectedAndAddAfterCaptions;

		/// <summary>
		/// Set when a caption is added or selected during a loop. When playback then stops, a
		/// Repeat loop is started again on the new caption and the flag is cleared.
		/// </summary>
		private bool _restartLoop;

		private LoopState _currentLoopState;

		private CaptionViewModel _selectedCaption;

		private CaptionViewModel _addAfterCaption;

		private bool _isDraggingValidFile;

		private Size _captionDimensions;

		private bool _showSyncHoverTip;

		private ICommand _addCaptionCommand;

		private ActionCommand _selectPreviousCaptionForEditingCommand;

		private ActionCommand _selectPreviousCaptionCommand;

		private ActionCommand _selectNextCaptionCommand;

		private ActionCommand _selectNextOrAddCaptionForEditingCommand;

		private ActionCommand _mergeSelectedCaptionWithPreviousCommand;

		private ActionCommand _mergeSelectedCaptionWithNextCommand;

		private ICommand _StopLoopingCommand;

		private ActionCommand _startSingleLoopCommand;

		private ActionCommand _toggleLoopingCommand;

		private ActionCommand _incrementDurationCommand;

		private ActionCommand _decrementDurationCommand;

		private ActionCommand _syncCaptionsCommand;

		private ActionCommand _pauseSyncCommand;

		private ActionCommand _resumeSyncCommand;

		private ActionCommand _stopSyncCommand;

		private ActionCommand _exportCaptionsCommand;

		private ICommand _ApplySpeechToTextCommand;

		private ActionCommand _deleteAllCaptionsCommand;

		private ICommand _importCaptionsCommand;

		private ActionCommand _splitCurrentCaptionCommand;

		public ObservableCollection<CaptionViewModel> CaptionList { get; } = new ObservableCollection<CaptionViewModel>();

		public IShortcutProvider ShortcutProvider { get; private set; }

		public IProjectRatesProvider ProjectRatesProvider { get; }

		public IPathHelper PathHelper { get; private set; }

		public CaptionsFontManager CaptionsFontManager { get; set; }

		public CaptionsADAManager CaptionsADAManager { get; set; }

		public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }

		/// <summary>
		/// Every dependency except the gates is null-checked. The gates are pulled from
		/// editorInterop, and the caption gate subscriptions are skipped if GetCaptionsGate returns
		/// null. CaptionList is assigned a fresh collection before its CollectionChanged handler is
		/// attached, so the handler sits on the instance that is actually used.
		/// </summary>
		public CaptionsViewModel(IEditorInterop editorInterop, IPlayerProvider playerProvider, IToolSwitcher toolSwitcher, IEditorConfig config, IShortcutProvider shortcutProvider, IFontLoader fontLoader, IProjectRatesProvider projectRatesProvider, IThemeColorPaletteFactory themeColorPaletteFactory, ICaptionManager timelineCaptionManager, ICaptionSyncer captionSyncer, IEnabledState enabledState, ISupportedCaptionFileExtensions supportedCaptionFileExtensions, IClosedCaptionAnalyticsEventTracker closedCaptionAnalyticsEventTracker, IDispatcherService dispatcherService, IReusableDialogWrapper reusableDialogWrapper, ISaveFileDialogWrapper saveFileDialogWrapper, IPathHelper pathHelper)
		{
			_editorInterop = editorInterop ?? throw new ArgumentNullException("editorInterop");
			_captionsGate = editorInterop.GetCaptionsGate();
			_programInfoGate = editorInterop.GetProgramInfoGate();
			_urlLauncherGate = editorInterop.GetUrlLauncherGate();
			_speechToTextGate = editorInterop.GetSpeechToTextGate();
			_controlCommandCombiner = editorInterop.GetControlCommandCombiner();
			ProjectRatesProvider = projectRatesProvider ?? throw new ArgumentNullException("projectRatesProvider");
			PathHelper = pathHelper ?? throw new ArgumentNullException("pathHelper");
			_playerProvider = playerProvider ?? throw new ArgumentNullException("playerProvider");
			_toolSwitcher = toolSwitcher ?? throw new ArgumentNullException("toolSwitcher");
			_editorConfig = config ?? throw new ArgumentNullException("config");
			ShortcutProvider = shortcutProvider ?? throw new ArgumentNullException("shortcutProvider");
			_captionSyncer = captionSyncer ?? throw new ArgumentNullException("captionSyncer");
			_enabledState = enabledState ?? throw new ArgumentNullException("enabledState");
			ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException("themeColorPaletteFactory");
			_timelineCaptionManager = timelineCaptionManager ?? throw new ArgumentNullException("timelineCaptionManager");
			_supportedCaptionFileExtensions = supportedCaptionFileExtensions ?? throw new ArgumentNullException("supportedCaptionFileExtensions");
			_closedCaptionAnalyticsEventTracker = closedCaptionAnalyticsEventTracker ?? throw new ArgumentNullException("closedCaptionAnalyticsEventTracker");
			_dispatcherService = dispatcherService ?? throw new ArgumentNullException("dispatcherService");
			_reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException("reusableDialogWrapper");
			_saveFileDialogWrapper = saveFileDialogWrapper ?? throw new ArgumentNullException("saveFileDialogWrapper");
			_captionSyncer.CaptionSyncStateChanged += CaptionSyncStateChanged;
			_enabledState.EnabledStateChanged += EnabledStateChanged;
			CaptionsFontManager = new CaptionsFontManager(_captionsGate, fontLoader);
			CaptionsADAManager = new CaptionsADAManager(_captionsGate);
			CaptionList = new ObservableCollection<CaptionViewModel>();
			CaptionList.CollectionChanged += CaptionListChangedHandler;
			if (_captionsGate != null)
			{
				_captionsGate.CaptionAdded += CaptionAddedHandler;
				_captionsGate.CaptionRemoved += CaptionRemovedHandler;
				_captionsGate.CaptionTextChanged += CaptionTextChangedHandler;
				_captionsGate.CaptionTimeChanged += CaptionTimeChangedHandler;
				_captionsGate.CaptionIndexChanged += CaptionIndexChangedHandler;
				_captionsGate.CaptionSelectionChanged += MediaSelectionChangedHandler;
				_captionsGate.CaptionLockedChanged += CaptionLockedChangedHandler;
				_captionsGate.CaptionAddAfterChanged += CaptionAddAfterChangedHandler;
				_captionsGate.ClearAllCaptions += ClearAllCaptionsHandler;
				_captionsGate.PlayStateChanged += PlayStateChangedHandler;
				_captionsGate.CaptionDimensionsChanged += CaptionDimensionsChangedHandler;
				_captionsGate.GateReady += GateReadyHandler;
			}
			_toolSwitcher.ActiveToolChanged += ActiveToolChangedHandler;
			_toolSwitcher.FocusSelectedCaptionRequested += _toolSwitcher_FocusSelectedCaptionRequested;
			_editorInterop.ForceLostFocus += EditorInterop_ForceLostFocus;
			_timelineCaptionManager.SelectedCaptionChanged += WPFTimelineCaptionManager_SelectedCaptionChanged;
		}

		/// <summary>
		/// Detaches exactly the handlers attached in the constructor and cleans up the syncer.
		/// Without this call the gates, syncer and tool switcher keep references to this view
		/// model.
		/// </summary>
		public void CleanUp()
		{
			_captionSyncer.CaptionSyncStateChanged -= CaptionSyncStateChanged;
			_captionSyncer.CleanUp();
			_enabledState.EnabledStateChanged -= EnabledStateChanged;
			CaptionList.CollectionChanged -= CaptionListChangedHandler;
			if (_captionsGate != null)
			{
				_captionsGate.CaptionAdded -= CaptionAddedHandler;
				_captionsGate.CaptionRemoved -= CaptionRemovedHandler;
				_captionsGate.CaptionTextChanged -= CaptionTextChangedHandler;
				_captionsGate.CaptionTimeChanged -= CaptionTimeChangedHandler;
				_captionsGate.CaptionIndexChanged -= CaptionIndexChangedHandler;
				_captionsGate.CaptionSelectionChanged -= MediaSelectionChangedHandler;
				_captionsGate.CaptionLockedChanged -= CaptionLockedChangedHandler;
				_captionsGate.CaptionAddAfterChanged -= CaptionAddAfterChangedHandler;
				_captionsGate.ClearAllCaptions -= ClearAllCaptionsHandler;
				_captionsGate.PlayStateChanged -= PlayStateChangedHandler;
				_captionsGate.CaptionDimensionsChanged -= CaptionDimensionsChangedHandler;
				_captionsGate.GateReady -= GateReadyHandler;
			}
			_toolSwitcher.ActiveToolChanged -= ActiveToolChangedHandler;
			_toolSwitcher.FocusSelectedCaptionRequested -= _toolSwitcher_FocusSelectedCaptionRequested;
			_editorInterop.ForceLostFocus -= EditorInterop_ForceLostFocus;
			_timelineCaptionManager.SelectedCaptionChanged -= WPFTimelineCaptionManager_SelectedCaptionChanged;
		}

		/// <summary>
		/// Refreshes every binding and command whose state depends on the caption count, for
		/// example Export and Delete All going from enabled to disabled when the last caption is
		/// removed.
		/// </summary>
		private void UpdatePropertiesForListChange()
		{
			OnPropertyChanged("AreCaptionsInList");
			SelectPreviousCaptionCommand.RaiseCanExecuteChanged();
			SelectNextCaptionCommand.RaiseCanExecuteChanged();
			SelectPreviousCaptionForEditingCommand.RaiseCanExecuteChanged();
			SelectNextOrAddCaptionForEditingCommand.RaiseCanExecuteChanged();
			MergeSelectedCaptionWithPreviousCommand.RaiseCanExecuteChanged();
			MergeSelectedCaptionWithNextCommand.RaiseCanExecuteChanged();
			ExportCaptionsCommand.RaiseCanExecuteChanged();
			DeleteAllCaptionsCommand.RaiseCanExecuteChanged();
			SyncCaptionsCommand.RaiseCanExecuteChanged();
		}

		/// <summary>
		/// Assigns each caption a mode from the sync state. While syncing, only the last caption is
		/// highlighted and its media selected, and the others are disabled; with 3 captions,
		/// indexes 0 and 1 become Disabled and index 2 becomes Highlighting. Paused gives Simple,
		/// and any other state gives Normal. The commands that test CaptionMode are refreshed even
		/// when the list is empty.
		/// </summary>
		private void adjustCaptionModeForSyncState(CaptionSyncState syncState)
		{
			for (int i = 0; i < CaptionList.Count; i++)
			{
				CaptionViewModel captionViewModel = CaptionList[i];
				switch (syncState)
				{
				case CaptionSyncState.Syncing:
					if (i == CaptionList.Count - 1)
					{
						_captionsGate.SelectCaptionMedia(captionViewModel.CaptionableMediaId);
						captionViewModel.CaptionMode = CaptionMode.Highlighting;
					}
					else
					{
						captionViewModel.CaptionMode = CaptionMode.Disabled;
					}
					break;
				case CaptionSyncState.Paused:
					captionViewModel.CaptionMode = CaptionMode.Simple;
					break;
				default:
					captionViewModel.CaptionMode = CaptionMode.Normal;
					break;
				}
			}
			SelectNextOrAddCaptionForEditingCommand.RaiseCanExecuteChanged();
			IncrementDurationCommand.RaiseCanExecuteChanged();
			DecrementDurationCommand.RaiseCanExecuteChanged();
		}

		/// <summary>
		/// Reapplies sync modes on every list change so captions inserted or moved mid-sync get the
		/// right mode, then refreshes count-dependent state.
		/// </summary>
		private void CaptionListChangedHandler(object sender, NotifyCollectionChangedEventArgs e)
		{
			adjustCaptionModeForSyncState(CurrentSyncState);
			UpdatePropertiesForListChange();
		}

		/// <summary>
		/// Returns the first caption whose keyframe id matches, or null when none does.
		/// </summary>
		private CaptionViewModel CaptionWithId(ObjectId keyframeId)
		{
			IEnumerable<CaptionViewModel> matchingCaptions = CaptionList.Where((CaptionViewModel x) => x.CaptionKeyframeId == keyframeId);
			if (matchingCaptions == null || !matchingCaptions.Any())
			{
				return null;
			}
			return matchingCaptions.FirstOrDefault();
		}

		public LoopState CurrentLoopState
		{
			get
			{
				return _currentLoopState;
			}
			set
			{
				if (SetProperty(ref _currentLoopState, value, "CurrentLoopState"))
				{
					OnPropertyChanged("IsLooping");
				}
			}
		}

		/// <summary>
		/// True only in Single or Repeat; the two Request states do not count as looping until
		/// playback has started.
		/// </summary>
		public bool IsLooping
		{
			get
			{
				if (CurrentLoopState != LoopState.Single)
				{
					return CurrentLoopState == LoopState.Repeat;
				}
				return true;
			}
		}

		/// <summary>
		/// The caption popup needs a selected caption and the active captions tool, and it is
		/// hidden while a sync is running.
		/// </summary>
		public bool ShowCaptionPopup
		{
			get
			{
				if (SelectedCaption != null && _toolSwitcher.IsToolActive(ToolMode.Captions))
				{
					return CurrentSyncState != CaptionSyncState.Syncing;
				}
				return false;
			}
		}

		public bool HasAddAfterCaption => AddAfterCaption != null;

		public bool AreCaptionsInList => CaptionList.Count > 0;

		public CaptionSyncState CurrentSyncState => _captionSyncer.CurrentSyncState;

		/// <summary>
		/// Same-value assignments are ignored. Otherwise the old caption loses focus and selection,
		/// the new one is marked selected, and every command whose availability depends on the
		/// selection is refreshed.
		/// </summary>
		public CaptionViewModel SelectedCaption
		{
			get
			{
				return _selectedCaption;
			}
			set
			{
				if (_selectedCaption == value)
				{
					return;
				}
				CaptionViewModel previousCaption = _selectedCaption;
				if (previousCaption != null)
				{
					previousCaption.FocusRichText = false;
					CaptionViewModel captionToDeselect = _selectedCaption;
					if (captionToDeselect != null)
					{
						captionToDeselect.IsSelected = false;
					}
				}
				_selectedCaption = value;
				CaptionViewModel newCaption = _selectedCaption;
				if (newCaption != null)
				{
					newCaption.IsSelected = true;
				}
				OnPropertyChanged("SelectedCaption");
				OnPropertyChanged("ShowCaptionPopup");
				SelectPreviousCaptionCommand.RaiseCanExecuteChanged();
				SelectNextCaptionCommand.RaiseCanExecuteChanged();
				SelectPreviousCaptionForEditingCommand.RaiseCanExecuteChanged();
				SelectNextOrAddCaptionForEditingCommand.RaiseCanExecuteChanged();
				MergeSelectedCaptionWithPreviousCommand.RaiseCanExecuteChanged();
				MergeSelectedCaptionWithNextCommand.RaiseCanExecuteChanged();
				SplitCurrentCaptionCommand.RaiseCanExecuteChanged();
				IncrementDurationCommand.RaiseCanExecuteChanged();
				DecrementDurationCommand.RaiseCanExecuteChanged();
				StartSingleLoopCommand.RaiseCanExecuteChanged();
				ToggleLoopingCommand.RaiseCanExecuteChanged();
			}
		}

		/// <summary>
		/// There is no equality check, so each assignment clears AddAfter on the old caption, sets
		/// it on the new one and raises both notifications.
		/// </summary>
		public CaptionViewModel AddAfterCaption
		{
			get
			{
				return _addAfterCaption;
			}
			set
			{
				CaptionViewModel previousAddAfterCaption = _addAfterCaption;
				if (previousAddAfterCaption != null)
				{
					previousAddAfterCaption.AddAfter = false;
				}
				_addAfterCaption = value;
				CaptionViewModel newAddAfterCaption = _addAfterCaption;
				if (newAddAfterCaption != null)
				{
					newAddAfterCaption.AddAfter = true;
				}
				OnPropertyChanged("AddAfterCaption");
				OnPropertyChanged("HasAddAfterCaption");
			}
		}

		public bool IsDraggingValidFile
		{
			get
			{
				return _isDraggingValidFile;
			}
			set
			{
				SetProperty(ref _isDraggingValidFile, value, "IsDraggingValidFile");
			}
		}

		public Size CaptionDimensions
		{
			get
			{
				return _captionDimensions;
			}
			set
			{
				SetProperty(ref _captionDimensions, value, "CaptionDimensions");
			}
		}

		public bool ShowSyncHoverTip
		{
			get
			{
				return _showSyncHoverTip;
			}
			set
			{
				SetProperty(ref _showSyncHoverTip, value, "ShowSyncHoverTip");
			}
		}

		/// <summary>
		/// If a loop is running, the loop is flagged to restart. Selection callbacks raised by the
		/// gate while adding are suppressed, and afterwards the view selection is pulled once from
		/// the timeline and the new caption is focused.
		/// </summary>
		private void AddCaption()
		{
			if (IsLooping)
			{
				_restartLoop = true;
			}
			ValueRestorer.CallAction(ref _suppressSelectedCaptionChange, delegate
			{
				_suppressSelectedCaptionChange = IsLooping;
				_captionsGate?.AddCaption();
			});
			UpdateViewSelectedCaptionFromTimelineSelectedCaption();
			FocusSelectedCaption();
		}

		public ICommand AddCaptionCommand => _addCaptionCommand ?? (_addCaptionCommand = new ActionCommand(AddCaption));

		/// <summary>
		/// Ends the current command combining group before moving, and starts a new one only if the
		/// move happened, so edits on the two captions fall into separate groups.
		/// </summary>
		private void SelectPreviousCaptionForEditing()
		{
			_controlCommandCombiner.EndCommandCombining(false);
			int index = CaptionList.IndexOf(SelectedCaption);
			if (index > 0)
			{
				SelectCaption(CaptionList[index - 1]);
				_controlCommandCombiner.BeginCommandCombining();
			}
		}

		private void SelectPreviousCaption()
		{
			int index = CaptionList.IndexOf(SelectedCaption);
			if (index > 0)
			{
				SelectCaption(CaptionList[index - 1]);
			}
		}

		/// <summary>
		/// Shared by both Select Previous commands: true when a caption is selected and it is not
		/// the first entry.
		/// </summary>
		private bool CanSelectPreviousCaption()
		{
			if (SelectedCaption != null)
			{
				return CaptionList.IndexOf(SelectedCaption) > 0;
			}
			return false;
		}

		public ActionCommand SelectPreviousCaptionForEditingCommand => _selectPreviousCaptionForEditingCommand ?? (_selectPreviousCaptionForEditingCommand = new ActionCommand(SelectPreviousCaptionForEditing, CanSelectPreviousCaption));

		public ActionCommand SelectPreviousCaptionCommand => _selectPreviousCaptionCommand ?? (_selectPreviousCaptionCommand = new ActionCommand(SelectPreviousCaption, CanSelectPreviousCaption));

		/// <summary>
		/// True when the selected caption is not the last entry. If the selection is not in the
		/// list, IndexOf returns -1, which also counts as having a next caption.
		/// </summary>
		private bool CanSelectNextCaption()
		{
			if (SelectedCaption != null)
			{
				return CaptionList.IndexOf(SelectedCaption) < CaptionList.Count - 1;
			}
			return false;
		}

		private void SelectNextCaption()
		{
			if (SelectedCaption != null)
			{
				int index = CaptionList.IndexOf(SelectedCaption);
				if (index < CaptionList.Count - 1)
				{
					SelectCaption(CaptionList[index + 1]);
				}
			}
		}

		public ActionCommand SelectNextCaptionCommand => _selectNextCaptionCommand ?? (_selectNextCaptionCommand = new ActionCommand(SelectNextCaption, CanSelectNextCaption));

		/// <summary>
		/// Allows the command at the last caption only in Normal mode, because there it adds a new
		/// caption, and adding is blocked while captions are in sync modes.
		/// </summary>
		private bool CanSelectNextOrAddCaption()
		{
			if (!CanSelectNextCaption())
			{
				if (SelectedCaption != null)
				{
					return SelectedCaption.CaptionMode == CaptionMode.Normal;
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// Adds a caption when the selected caption is the add-after point, and otherwise moves to
		/// the next one. Command combining is ended before either step and restarted afterwards.
		/// </summary>
		private void SelectNextOrAddCaption()
		{
			_controlCommandCombiner.EndCommandCombining(false);
			if (SelectedCaption != null && SelectedCaption.AddAfter)
			{
				AddCaption();
			}
			else if (CanSelectNextCaption())
			{
				SelectNextCaption();
			}
			_controlCommandCombiner.BeginCommandCombining();
		}

		public ActionCommand SelectNextOrAddCaptionForEditingCommand => _selectNextOrAddCaptionForEditingCommand ?? (_selectNextOrAddCaptionForEditingCommand = new ActionCommand(SelectNextOrAddCaption, CanSelectNextOrAddCaption));

		private void MergeSelectedCaptionWithPrevious()
		{
			// Called only when CanMergeSelectedCaptionWithPrevious is true, so SelectedCaption is
			// not null here. The list is updated later by the gate's remove and change events.
			_captionsGate.MergeCaptionWithPrevious(SelectedCaption.CaptionableMediaId, SelectedCaption.CaptionKeyframeId);
		}

		private bool CanMergeSelectedCaptionWithPrevious()
		{
			if (SelectedCaption != null)
			{
				return _captionsGate.CanMergeWithPreviousCaption(SelectedCaption.CaptionableMediaId, SelectedCaption.CaptionKeyframeId);
			}
			return false;
		}

		public ActionCommand MergeSelectedCaptionWithPreviousCommand => _mergeSelectedCaptionWithPreviousCommand ?? (_mergeSelectedCaptionWithPreviousCommand = new ActionCommand(MergeSelectedCaptionWithPrevious, CanMergeSelectedCaptionWithPrevious));

		private void MergeSelectedCaptionWithNext()
		{
			_captionsGate.MergeCaptionWithNext(SelectedCaption.CaptionableMediaId, SelectedCaption.CaptionKeyframeId);
		}

		private bool CanMergeSelectedCaptionWithNext()
		{
			if (SelectedCaption != null)
			{
				return _captionsGate.CanMergeWithNextCaption(SelectedCaption.CaptionableMediaId, SelectedCaption.CaptionKeyframeId);
			}
			return false;
		}

		public ActionCommand MergeSelectedCaptionWithNextCommand => _mergeSelectedCaptionWithNextCommand ?? (_mergeSelectedCaptionWithNextCommand = new ActionCommand(MergeSelectedCaptionWithNext, CanMergeSelectedCaptionWithNext));

		/// <summary>
		/// Only stops the player. Loop state goes back to None in PlayStateChangedHandler once the
		/// player reports that playback stopped.
		/// </summary>
		private void StopLooping()
		{
			if (IsLooping && _playerProvider.CanPlayPause())
			{
				_playerProvider.StopPlayer();
			}
		}

		public ICommand StopLoopingCommand => _StopLoopingCommand ?? (_StopLoopingCommand = new ActionCommand(StopLooping));

		/// <summary>
		/// Looping needs the popup to be visible (a selected caption, the captions tool active and
		/// no sync) and playback controls to be enabled.
		/// </summary>
		private bool CanLoop()
		{
			if (ShowCaptionPopup)
			{
				return _enabledState.ArePlaybackControlsEnabled;
			}
			return false;
		}

		/// <summary>
		/// When looping is not allowed, an informational message is shown instead. Otherwise the
		/// player is paused before the selected caption's range is played, and the state is
		/// RequestSingle until playback is reported.
		/// </summary>
		private void StartSingleLoop()
		{
			if (!CanLoop())
			{
				ReusableDialog.ShowModal(new MessageBoxContent(_urlLauncherGate, string.Format(WPFElementsRes.Properties.Resources.IDS_Unknown_Play_Error, "Camtasia Editor"), MessageBoxContentImage.Information, showSupportLink: true, showFileFormatSupportLink: false), false);
				return;
			}
			CurrentLoopState = LoopState.RequestSingle;
			_playerProvider.Pause();
			_playerProvider.PlaySelection(SelectedCaption.StartTime, SelectedCaption.EndTime, true);
		}

		public ActionCommand StartSingleLoopCommand => _startSingleLoopCommand ?? (_startSingleLoopCommand = new ActionCommand(StartSingleLoop, CanLoop));

		/// <summary>
		/// Same guard as StartSingleLoop. It focuses the caption text and asks the player to loop
		/// the caption's range, setting the state to RequestRepeat until playback is reported.
		/// </summary>
		private void StartLooping()
		{
			if (!CanLoop())
			{
				ReusableDialog.ShowModal(new MessageBoxContent(_urlLauncherGate, string.Format(WPFElementsRes.Properties.Resources.IDS_Unknown_Play_Error, "Camtasia Editor"), MessageBoxContentImage.Information, showSupportLink: true, showFileFormatSupportLink: false), false);
				return;
			}
			CurrentLoopState = LoopState.RequestRepeat;
			FocusSelectedCaption();
			_playerProvider.Pause();
			_playerProvider.LoopSelection(SelectedCaption.StartTime, SelectedCaption.EndTime);
		}

		private void ToggleLooping()
		{
			if (CanLoop())
			{
				if (!IsLooping)
				{
					StartLooping();
				}
				else
				{
					StopLooping();
				}
			}
		}

		public ActionCommand ToggleLoopingCommand => _toggleLoopingCommand ?? (_toggleLoopingCommand = new ActionCommand(ToggleLooping, CanLoop));

		/// <summary>
		/// Duration can change only while the popup is shown and the selected caption is in Normal
		/// mode, that is, outside any sync.
		/// </summary>
		private bool CanChangeCaptionDuration()
		{
			if (!ShowCaptionPopup || SelectedCaption == null)
			{
				return false;
			}
			return SelectedCaption.CaptionMode == CaptionMode.Normal;
		}

		/// <summary>
		/// Adds half of the edit rate to the duration; with an EditRate of 30 each press adds 15.
		/// DecrementDuration subtracts the same step.
		/// </summary>
		private void IncrementDuration()
		{
			if (SelectedCaption != null)
			{
				SelectedCaption.Duration += ProjectRatesProvider.EditRate / 2;
			}
		}

		public ActionCommand IncrementDurationCommand => _incrementDurationCommand ?? (_incrementDurationCommand = new ActionCommand(IncrementDuration, CanChangeCaptionDuration));

		private void DecrementDuration()
		{
			if (SelectedCaption != null)
			{
				SelectedCaption.Duration -= ProjectRatesProvider.EditRate / 2;
			}
		}

		public ActionCommand DecrementDurationCommand => _decrementDurationCommand ?? (_decrementDurationCommand = new ActionCommand(DecrementDuration, CanChangeCaptionDuration));

		/// <summary>
		/// Asks where syncing should start. The Playhead option is enabled only when
		/// allowStartAtPlayhead is true. A cancelled dialog returns None, which SyncCaptions treats
		/// as abort.
		/// </summary>
		private SyncCaptionsStart showSyncStartDialog(bool allowStartAtPlayhead)
		{
			CommandDialog commandDialog = new CommandDialog(WPFElementsRes.Properties.Resources.IDS_Caption_Sync_Dialog_Header, WPFElementsRes.Properties.Resources.IDS_Caption_Sync_Dialog_Caption, string.Empty, new List<CommandOption>
			{
				new CommandOption
				{
					Caption = WPFElementsRes.Properties.Resources.IDS_Caption_Sync_Dialog_Playhead,
					Instruction = WPFElementsRes.Properties.Resources.IDS_Caption_Sync_Dialog_Playhead_Instruction,
					Enabled = allowStartAtPlayhead,
					Data = SyncCaptionsStart.Playhead
				},
				new CommandOption
				{
					Caption = WPFElementsRes.Properties.Resources.IDS_Caption_Sync_Dialog_Beginning,
					Instruction = WPFElementsRes.Properties.Resources.IDS_Caption_Sync_Dialog_Beginning_Instruction,
					Enabled = true,
					Data = SyncCaptionsStart.Beginning
				}
			});
			bool confirmed = ReusableDialog.ShowModal(commandDialog, false);
			if (confirmed)
			{
				return (SyncCaptionsStart)commandDialog.SelectedCommandData;
			}
			return SyncCaptionsStart.None;
		}

		/// <summary>
		/// Syncing needs at least one caption and the syncer's approval.
		/// </summary>
		private bool CanSync()
		{
			if (AreCaptionsInList)
			{
				return _captionSyncer.CanStartSync();
			}
			return false;
		}

		/// <summary>
		/// Shows the optional tip dialog first and saves the show-again choice even if the user
		/// cancels. With a single caption the start point is Beginning without asking. Captions
		/// past the chosen start are combined before syncing starts.
		/// </summary>
		private void SyncCaptions()
		{
			if (CanSync())
			{
				if (_editorConfig.GeneralConfig.ShowSyncCaptionsTip)
				{
					SyncCaptionsTipDialog dialogContent = new SyncCaptionsTipDialog(_programInfoGate);
					bool accepted = ReusableDialog.ShowModal(dialogContent, false);
					_editorConfig.GeneralConfig.ShowSyncCaptionsTip = dialogContent.ShowTipAgain();
					if (!accepted)
					{
						return;
					}
				}
				SyncCaptionsStart syncCaptionsStart = SyncCaptionsStart.Beginning;
				if (CaptionList.Count > 1)
				{
					syncCaptionsStart = showSyncStartDialog(_captionsGate.AreThereCaptionsPastPlayhead());
					if (syncCaptionsStart == SyncCaptionsStart.None)
					{
						return;
					}
				}
				_toolSwitcher.ShowToolMode(ToolMode.Captions, ToolModeChangeRequest.Open);
				_captionsGate.CombineAllCaptionsPastOption(syncCaptionsStart, true);
				ShowSyncHoverTip = true;
				_captionSyncer.StartSync();
			}
		}

		public ActionCommand SyncCaptionsCommand => _syncCaptionsCommand ?? (_syncCaptionsCommand = new ActionCommand(SyncCaptions, CanSync));

		private bool CanPauseSync()
		{
			return _captionSyncer.CanPauseSync();
		}

		private void PauseSync()
		{
			if (CanPauseSync())
			{
				_captionSyncer.PauseSync();
			}
		}

		public ActionCommand PauseSyncCommand => _pauseSyncCommand ?? (_pauseSyncCommand = new ActionCommand(PauseSync, CanPauseSync));

		private bool CanResumeSync()
		{
			return _captionSyncer.CanResumeSync();
		}

		/// <summary>
		/// Captions past the playhead are combined before the syncer resumes.
		/// </summary>
		private void ResumeSync()
		{
			if (CanResumeSync())
			{
				_captionsGate.CombineAllCaptionsPastOption(SyncCaptionsStart.Playhead, false);
				_captionSyncer.ResumeSync();
			}
		}

		public ActionCommand ResumeSyncCommand => _resumeSyncCommand ?? (_resumeSyncCommand = new ActionCommand(ResumeSync, CanResumeSync));

		private bool CanStopSync()
		{
			return _captionSyncer.CanStopSync();
		}

		public void StopSync()
		{
			if (CanStopSync())
			{
				_captionSyncer.StopSync();
			}
		}

		public ActionCommand StopSyncCommand => _stopSyncCommand ?? (_stopSyncCommand = new ActionCommand(StopSync, CanStopSync));

		/// <summary>
		/// The path is lowercased before the extension is taken, so ".SRT" and ".srt" are checked
		/// the same way. A null path passes a null extension to the supported-extensions check.
		/// </summary>
		public bool IsValidCaptionFileExtension(string filePath)
		{
			string extension = Path.GetExtension(filePath?.ToLower());
			return _supportedCaptionFileExtensions.IsExtensionSupported(extension);
		}

		/// <summary>
		/// An empty or null export path means the save dialog was cancelled, so nothing is exported
		/// and no result is reported.
		/// </summary>
		private void ExportCaptions()
		{
			string projectFilePath = _editorInterop.GetProjectFilePath();
			string exportFilePath = CaptionHelper.GetExportFilePath(_editorConfig, _saveFileDialogWrapper, _programInfoGate.GetProjectFolder(), _supportedCaptionFileExtensions, projectFilePath);
			if (!string.IsNullOrEmpty(exportFilePath))
			{
				bool exportedSuccessfully = _captionsGate.ExportCaptions(exportFilePath);
				HandleExportComplete(exportFilePath, exportedSuccessfully);
			}
		}

		/// <summary>
		/// Export needs at least one caption in the list, whatever its locked state.
		/// </summary>
		public ActionCommand ExportCaptionsCommand => _exportCaptionsCommand ?? (_exportCaptionsCommand = new ActionCommand(ExportCaptions, () => CaptionList.Any()));

		/// <summary>
		/// The speech-to-text dialog is shown only when audio media is selected; otherwise Local is
		/// used. The analytics event is recorded after the gate call returns, whatever the outcome.
		/// </summary>
		private void ApplySpeechToText()
		{
			SpeechToTextOption option = SpeechToTextOption.Local;
			if (_speechToTextGate.HasSelectedAudioMedia())
			{
				option = SpeechToTextDialog.ShowDialog();
			}
			_speechToTextGate.ApplySpeechToText(option);
			_closedCaptionAnalyticsEventTracker.AddedSpeechToTextCaptions();
		}

		private bool CanApplySpeechToText()
		{
			if (_speechToTextGate.IsReady)
			{
				return _speechToTextGate.CanApplySpeechToText();
			}
			return false;
		}

		public ICommand ApplySpeechToTextCommand => _ApplySpeechToTextCommand ?? (_ApplySpeechToTextCommand = new RelayCommand(ApplySpeechToText, CanApplySpeechToText));

		private void DeleteAllCaptions()
		{
			_captionsGate.DeleteAllCaptions();
		}

		/// <summary>
		/// Delete All needs at least one caption that is not locked.
		/// </summary>
		private bool CanDeleteAllCaptions()
		{
			return CaptionList.Any((CaptionViewModel x) => x.IsEditable);
		}

		public ActionCommand DeleteAllCaptionsCommand => _deleteAllCaptionsCommand ?? (_deleteAllCaptionsCommand = new ActionCommand(DeleteAllCaptions, CanDeleteAllCaptions));

		/// <summary>
		/// Starts in the last import folder if it still exists, otherwise in the project folder.
		/// The folder is remembered before the import runs, so it is kept even if the import fails.
		/// </summary>
		private void PromptAndImportCaptions()
		{
			string filter = _supportedCaptionFileExtensions.BuildSupportedImportFilterString();
			OpenFileDialog dlg = new OpenFileDialog
			{
				Title = WPFElementsRes.Properties.Resources.IDS_Caption_Import_Title,
				Filter = filter,
				InitialDirectory = (Directory.Exists(_editorConfig.GeneralConfig.MRUCaptionImportPath) ? _editorConfig.GeneralConfig.MRUCaptionImportPath : _programInfoGate.GetProjectFolder())
			};
			if (dlg.ShowDialog() != true)
			{
				return;
			}
			_editorConfig.GeneralConfig.MRUCaptionImportPath = Path.GetDirectoryName(dlg.FileName);
			PerformanceTracker.Track(NeverTranslateClass.NeverTranslate("ImportCaptionsFrom"), delegate
			{
				ImportCaptionsFromFile(dlg.FileName);
			}, Path.GetFileName(dlg.FileName));
		}

		/// <summary>
		/// An empty path returns without reporting anything. Any exception from the gate is caught
		/// and reported as a failed import, with the wait cursor shown while the gate works.
		/// </summary>
		public void ImportCaptionsFromFile(string filePath)
		{
			if (string.IsNullOrEmpty(filePath))
			{
				return;
			}
			bool importedSuccessfully = true;
			try
			{
				OverrideCursor.OverrideCursorForAction(Cursors.Wait, delegate
				{
					importedSuccessfully = _captionsGate.ImportCaptions(filePath);
				});
			}
			catch
			{
				importedSuccessfully = false;
			}
			HandleImportComplete(filePath, importedSuccessfully);
		}

		public ICommand ImportCaptionsCommand => _importCaptionsCommand ?? (_importCaptionsCommand = new ActionCommand(PromptAndImportCaptions));

		private void SplitCurrentCaption()
		{
			_captionsGate.SplitCaption(SelectedCaption.CaptionableMediaId, SelectedCaption.CaptionKeyframeId, SelectedCaption.RichText);
		}

		/// <summary>
		/// Splitting needs a selected caption that is visible for more than one frame; a single
		/// frame cannot be divided.
		/// </summary>
		private bool CanSplitSelectedCaption()
		{
			if (SelectedCaption != null)
			{
				return SelectedCaption.VisibleDurationInFrames > 1;
			}
			return false;
		}

		public ActionCommand SplitCurrentCaptionCommand => _splitCurrentCaptionCommand ?? (_splitCurrentCaptionCommand = new ActionCommand(SplitCurrentCaption, CanSplitSelectedCaption));

		private void _toolSwitcher_FocusSelectedCaptionRequested(object sender, EventArgs e)
		{
			FocusSelectedCaption();
		}

		/// <summary>
		/// Inserts at the index the gate reports. Frame values are converted to time units with the
		/// project's duration per frame, and a locked caption is added as not editable.
		/// </summary>
		public void CaptionAddedHandler(object sender, CaptionAddedUIEventArgs args)
		{
			CaptionList.Insert(args.Index, new CaptionViewModel(this, _captionsGate, _controlCommandCombiner, ProjectRatesProvider)
			{
				CaptionableMediaId = args.CaptionableMediaId,
				CaptionKeyframeId = args.CaptionKeyframeId,
				StartTime = args.Frame.FrameToTimeUnits(ProjectRatesProvider.DurationPerFrame),
				EndTime = args.EndFrame.FrameToTimeUnits(ProjectRatesProvider.DurationPerFrame),
				RichText = args.RichText,
				SplitIndex = args.SplitIndex,
				IsEditable = !args.IsLocked,
				Duration = args.FullDuration
			});
		}

		/// <summary>
		/// The selection is cleared before removal, so the removed caption ends up deselected and
		/// the commands are refreshed.
		/// </summary>
		public void CaptionRemovedHandler(object sender, CaptionUIEventArgs args)
		{
			CaptionViewModel captionViewModel = CaptionWithId(args.CaptionKeyframeId);
			if (captionViewModel != null)
			{
				if (captionViewModel == SelectedCaption)
				{
					SelectedCaption = null;
				}
				CaptionList.Remove(captionViewModel);
			}
		}

		public void CaptionTextChangedHandler(object sender, CaptionTextChangedUIEventArgs args)
		{
			CaptionViewModel captionViewModel = CaptionWithId(args.CaptionKeyframeId);
			if (captionViewModel != null)
			{
				captionViewModel.RichText = args.RichText;
				captionViewModel.SplitIndex = args.SplitIndex;
			}
		}

		public void CaptionTimeChangedHandler(object sender, CaptionTimeChangedUIEventArgs args)
		{
			CaptionViewModel captionViewModel = CaptionWithId(args.CaptionKeyframeId);
			if (captionViewModel != null)
			{
				captionViewModel.StartTime = args.Frame.FrameToTimeUnits(ProjectRatesProvider.DurationPerFrame);
				captionViewModel.EndTime = args.EndFrame.FrameToTimeUnits(ProjectRatesProvider.DurationPerFrame);
				captionViewModel.Duration = args.FullDuration;
				MergeSelectedCaptionWithPreviousCommand.RaiseCanExecuteChanged();
				MergeSelectedCaptionWithNextCommand.RaiseCanExecuteChanged();
				SplitCurrentCaptionCommand.RaiseCanExecuteChanged();
			}
		}

		/// <summary>
		/// Moves the existing entry to the gate's index and does not create a new one, so the
		/// CaptionViewModel object and its selection stay the same.
		/// </summary>
		public void CaptionIndexChangedHandler(object sender, CaptionIndexChangedUIEventArgs args)
		{
			CaptionViewModel captionViewModel = CaptionWithId(args.CaptionKeyframeId);
			if (captionViewModel != null)
			{
				CaptionList.Move(CaptionList.IndexOf(captionViewModel), args.Index);
			}
		}

		/// <summary>
		/// Returns early when the caption is already selected, while selection changes are
		/// suppressed, or while timeline selection is not being followed. Otherwise any running
		/// loop is stopped and the caption with that id becomes selected, or null if no caption has
		/// it.
		/// </summary>
		private void SetSelectedCaption(ObjectId captionId)
		{
			CaptionViewModel selectedCaption = SelectedCaption;
			if ((selectedCaption != null && selectedCaption.CaptionKeyframeId == captionId) || _suppressSelectedCaptionChange || !_updateSelectedAndAddAfterCaptions)
			{
				return;
			}
			if (IsLooping)
			{
				StopLooping();
			}
			SelectedCaption = CaptionWithId(captionId);
		}

		/// <summary>
		/// Follows the timeline's selected caption only when that caption's parent media is
		/// selected in the gate; otherwise a fixed id is passed instead.
		/// </summary>
		private void UpdateViewSelectedCaptionFromTimelineSelectedCaption()
		{
			if (((_timelineCaptionManager.SelectedCaption != null) ? _captionsGate.IsCaptionMediaSelected(_timelineCaptionManager.SelectedCaption.ParentCaptionMedia.MediaId) : false))
			{
				SetSelectedCaption(_timelineCaptionManager.SelectedCaption.CaptionId);
			}
			else
			{
				SetSelectedCaption((ObjectId)(-1));
			}
		}

		public void MediaSelectionChangedHandler(object sender, EventArgs args)
		{
			UpdateViewSelectedCaptionFromTimelineSelectedCaption();
		}

		private void WPFTimelineCaptionManager_SelectedCaptionChanged(object sender, SelectedCaptionChangedEventArgs e)
		{
			UpdateViewSelectedCaptionFromTimelineSelectedCaption();
		}

		/// <summary>
		/// Locking the selected caption deselects it first, then the editable flag and the commands
		/// that depend on locking are refreshed.
		/// </summary>
		public void CaptionLockedChangedHandler(object sender, CaptionLockedChangedUIEventArgs args)
		{
			if (SelectedCaption?.CaptionKeyframeId == args.CaptionKeyframeId && args.IsLocked)
			{
				SelectedCaption = null;
			}
			CaptionViewModel captionViewModel = CaptionWithId(args.CaptionKeyframeId);
			if (captionViewModel != null)
			{
				captionViewModel.IsEditable = !args.IsLocked;
				MergeSelectedCaptionWithPreviousCommand.RaiseCanExecuteChanged();
				MergeSelectedCaptionWithNextCommand.RaiseCanExecuteChanged();
				DeleteAllCaptionsCommand.RaiseCanExecuteChanged();
			}
		}

		/// <summary>
		/// Reassigns only when the id differs, because the setter has no equality check and would
		/// raise notifications again for the same caption.
		/// </summary>
		public void CaptionAddAfterChangedHandler(object sender, CaptionUIEventArgs args)
		{
			if (AddAfterCaption?.CaptionKeyframeId != args.CaptionKeyframeId)
			{
				AddAfterCaption = CaptionWithId(args.CaptionKeyframeId);
			}
		}

		/// <summary>
		/// Selection and add-after are cleared before the list is emptied, so those captions have
		/// their flags reset while they are still reachable.
		/// </summary>
		public void ClearAllCaptionsHandler(object sender, EventArgs args)
		{
			SelectedCaption = null;
			AddAfterCaption = null;
			CaptionList.Clear();
		}

		/// <summary>
		/// Timeline selection is followed only while the captions tool is active and either
		/// playback is stopped or a sync is not idle. For example, with the tool active and
		/// playback running, an idle sync gives false and a running sync gives true. The view
		/// selection is pulled from the timeline only when the value changes from false to true.
		/// </summary>
		private void UpdateShouldUpdateSelectionAndAddAfter()
		{
			bool isCaptionToolActive = _toolSwitcher.IsToolActive(ToolMode.Captions);
			bool isSyncActive = CurrentSyncState != CaptionSyncState.Idle;
			bool isPlaying = _playerProvider.IsPlaying();
			bool shouldUpdate = isCaptionToolActive && (!isPlaying || isSyncActive);
			bool becameEnabled = shouldUpdate && shouldUpdate != _updateSelectedAndAddAfterCaptions;
			_updateSelectedAndAddAfterCaptions = shouldUpdate;
			_captionsGate.SetShouldUpdateSelectionAndAddAfter(_updateSelectedAndAddAfterCaptions);
			if (becameEnabled)
			{
				UpdateViewSelectedCaptionFromTimelineSelectedCaption();
			}
		}

		/// <summary>
		/// Tool changes affect popup visibility, so the duration and loop commands that depend on
		/// it are refreshed.
		/// </summary>
		public void ActiveToolChangedHandler(object sender, ToolChangeEventArgs args)
		{
			UpdateShouldUpdateSelectionAndAddAfter();
			OnPropertyChanged("ShowCaptionPopup");
			IncrementDurationCommand.RaiseCanExecuteChanged();
			DecrementDurationCommand.RaiseCanExecuteChanged();
			StartSingleLoopCommand.RaiseCanExecuteChanged();
			ToggleLoopingCommand.RaiseCanExecuteChanged();
		}

		/// <summary>
		/// Reapplies caption modes, refreshes the sync commands and the popup, and re-evaluates
		/// selection following, since a running sync allows it during playback.
		/// </summary>
		private void CaptionSyncStateChanged(object sender, CaptionSyncStateChangedEventArgs e)
		{
			adjustCaptionModeForSyncState(e.SyncState);
			OnPropertyChanged("CurrentSyncState");
			OnPropertyChanged("ShowCaptionPopup");
			SyncCaptionsCommand.RaiseCanExecuteChanged();
			PauseSyncCommand.RaiseCanExecuteChanged();
			ResumeSyncCommand.RaiseCanExecuteChanged();
			StopSyncCommand.RaiseCanExecuteChanged();
			UpdateShouldUpdateSelectionAndAddAfter();
		}

		private void EnabledStateChanged(object sender, EventArgs e)
		{
			StartSingleLoopCommand.RaiseCanExecuteChanged();
			ToggleLoopingCommand.RaiseCanExecuteChanged();
			SyncCaptionsCommand.RaiseCanExecuteChanged();
		}

		public bool IsUIUpdating => _captionsGate.IsUIUpdating();

		public IControlCommandCombiner ControlCommandCombiner => _controlCommandCombiner;

		private void InvokeIfNecessary(Action action)
		{
			_dispatcherService.BeginInvokeIfNecessary(action, DispatcherPriority.Normal);
		}

		/// <summary>
		/// The player may report from another thread, so state changes are sent to the dispatcher.
		/// A Request state becomes Single or Repeat when playing starts. When an active loop stops,
		/// the state goes to None, the selection is refreshed unless suppressed, and a Repeat loop
		/// flagged for restart is started again on a later dispatcher pass. A Single loop only has
		/// the flag cleared.
		/// </summary>
		private void PlayStateChangedHandler(object sender, TimelinePlayStateEventArgs e)
		{
			InvokeIfNecessary(delegate
			{
				UpdateShouldUpdateSelectionAndAddAfter();
			});
			if (CurrentLoopState == LoopState.RequestSingle || CurrentLoopState == LoopState.RequestRepeat)
			{
				if (e.IsPlaying)
				{
					InvokeIfNecessary(delegate
					{
						CurrentLoopState = ((CurrentLoopState != LoopState.RequestSingle) ? LoopState.Repeat : LoopState.Single);
					});
				}
			}
			else if (IsLooping && !e.IsPlaying)
			{
				InvokeIfNecessary(delegate
				{
					LoopState currentLoopState = CurrentLoopState;
					CurrentLoopState = LoopState.None;
					if (!_suppressSelectedCaptionChange)
					{
						UpdateViewSelectedCaptionFromTimelineSelectedCaption();
					}
					if (_restartLoop)
					{
						if (currentLoopState == LoopState.Repeat)
						{
							System.Windows.Application.Current.Dispatcher.BeginInvoke((Action)StartLooping);
						}
						_restartLoop = false;
					}
				});
			}
		}

		public void CaptionDimensionsChangedHandler(object sender, CaptionDimensionsChangedEventArgs args)
		{
			CaptionDimensions = args.Size;
		}

		private void GateReadyHandler(object sender, EventArgs e)
		{
			CaptionsFontManager.PopulateFontList();
		}

		/// <summary>
		/// Deselects only when the window losing focus is the canvas.
		/// </summary>
		private void EditorInterop_ForceLostFocus(object sender, ForceLostFocusEventArgs e)
		{
			if (e.Hwnd == _editorInterop.GetCanvasGate().GetCanvasObject())
			{
				DeselectCaptions();
			}
		}

		public void FocusSelectedCaption()
		{
			if (SelectedCaption != null)
			{
				SelectedCaption.FocusRichText = true;
			}
		}

		/// <summary>
		/// A running loop is flagged to restart on the new caption. Gate selection callbacks are
		/// suppressed only while looping, and the playhead then moves to the caption's start.
		/// </summary>
		public void SelectCaption(CaptionViewModel captionToSelect)
		{
			if (IsLooping)
			{
				_restartLoop = true;
			}
			ValueRestorer.CallAction(ref _suppressSelectedCaptionChange, delegate
			{
				_suppressSelectedCaptionChange = IsLooping;
				_captionsGate.SelectCaptionMedia(captionToSelect.CaptionableMediaId);
			});
			_captionsGate.MovePlayheadToCaptionStart(captionToSelect.CaptionableMediaId, captionToSelect.CaptionKeyframeId);
		}

		/// <summary>
		/// Ends command combining before deselecting so pending edits on the caption are closed
		/// off.
		/// </summary>
		public void DeselectCaptions()
		{
			if (SelectedCaption != null)
			{
				_controlCommandCombiner.EndCommandCombining(false);
				_captionsGate.DeselectCaption(SelectedCaption.CaptionableMediaId);
			}
		}

		public void MovePlayheadToStartOfCaption(CaptionViewModel caption)
		{
			_captionsGate.MovePlayheadToCaptionStart(caption.CaptionableMediaId, caption.CaptionKeyframeId);
		}

		public void SplitText(CaptionViewModel caption, int splitIndex)
		{
			_captionsGate.SplitText(caption.CaptionableMediaId, caption.CaptionKeyframeId, splitIndex);
		}

		/// <summary>
		/// Hides the sync hover tip on the first split, just as MoveStartOfCaptionToPlayhead does.
		/// </summary>
		public void SplitTextAtPlayhead(CaptionViewModel caption, int splitIndex)
		{
			ShowSyncHoverTip = false;
			_captionsGate.SplitTextAtPlayhead(caption.CaptionableMediaId, caption.CaptionKeyframeId, splitIndex);
		}

		public void MoveStartOfCaptionToPlayhead(CaptionViewModel caption)
		{
			ShowSyncHoverTip = false;
			_captionsGate.MoveStartOfCaptionToPlayhead(caption.CaptionableMediaId, caption.CaptionKeyframeId);
		}

		public void ChangeCaptionDuration(ObjectId captionableMediaId, ObjectId captionKeyframeId, long duration)
		{
			_captionsGate.ChangeCaptionDuration(captionableMediaId, captionKeyframeId, duration);
		}

		/// <summary>
		/// Passes splitIndex by reference, so the gate can change the caller's value.
		/// </summary>
		public int[] WordWrapIndexes(RichText richText, ref int splitIndex)
		{
			return _captionsGate.WordWrapIndexes(richText, ref splitIndex);
		}

		/// <summary>
		/// On success the captions tool is opened to show the imported captions; on failure an
		/// error dialog is shown. Analytics are recorded in both cases.
		/// </summary>
		private void HandleImportComplete(string filepath, bool importedSuccessfully)
		{
			if (importedSuccessfully)
			{
				_closedCaptionAnalyticsEventTracker.ImportedCaptionsSuccessfully(filepath);
				_toolSwitcher.ShowToolMode(ToolMode.Captions, ToolModeChangeRequest.Open);
			}
			else
			{
				_closedCaptionAnalyticsEventTracker.ImportCaptionsFailed(filepath);
				_reusableDialogWrapper.ShowModal(string.Format(WPFElementsRes.Properties.Resources.IDS_Caption_Import_Error, "Camtasia Editor"), MessageBoxContentImage.Error);
			}
		}

		/// <summary>
		/// A failed export shows an informational dialog rather than an error one.
		/// </summary>
		private void HandleExportComplete(string filepath, bool exportedSuccessfully)
		{
			if (exportedSuccessfully)
			{
				_closedCaptionAnalyticsEventTracker.ExportedCaptionsSuccessfully(filepath);
			}
			else
			{
				_closedCaptionAnalyticsEventTracker.ExportedCaptionsFailed(filepath);
				_reusableDialogWrapper.ShowModal(WPFElementsRes.Properties.Resources.IDS_Caption_Export_Error, MessageBoxContentImage.Information);
			}
		}
	}
}
