/*
 * Holds the hotspot settings shown in the properties panel and forwards each edit to
 * IPropertiesPanel. Each setter acts only when SetProperty reports a change. It then calls the
 * panel and raises its own name and CanRevertHotspot, so the revert state is read again from the
 * panel. UpdateHotspotProperties and UpdateMarkerProperties load incoming values through these
 * same setters, so loading a changed value also calls the panel. The jump type is held as four
 * bools, and only a bool set to true tells the panel.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using NeverTranslateNS;
using WPFCommonFiles;
using WPFCommonFiles.Controls;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ViewModel;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Interfaces;
using EffectType = InteropDependencies.Effects.EffectType;

namespace WPFPropertiesPanel.ViewModel
{
	public class PropertiesPanelHotspotViewModel : ViewModelBase, IPropertiesPanelHotspotViewModel, IHistoryFreezerProvider
	{
		#region Constructor

		public PropertiesPanelHotspotViewModel(
			IEffectsInfoProvider effectsInfoProvider,
			IPropertiesPanel propertiesPanel,
			IGetPropertySetter getPropertySetter,
			IHistoryFreezer historyFreezer,
			ITimelineLengthViewModel timelineLengthViewModel,
			WPFCommonFiles.ProjectEditRate.IProjectEditRateViewModel projectEditRateViewModel)
		{
			// If any of the six dependencies is null, construction fails before any field is
			// assigned.
			if (effectsInfoProvider == null ||
				propertiesPanel == null ||
				getPropertySetter == null ||
				historyFreezer == null ||
				timelineLengthViewModel == null ||
				projectEditRateViewModel == null)
			{
				throw new ArgumentNullException(NeverTranslateClass.NeverTranslate("Constructor dependencies should not be null."));
			}

			EffectsInfoProvider = effectsInfoProvider;
			_propertiesPanel = propertiesPanel;
			_getPropertySetter = getPropertySetter;
			_historyFreezer = historyFreezer;
			TimelineLengthViewModel = timelineLengthViewModel;
			ProjectEditRateViewModel = projectEditRateViewModel;
		}

		#endregion

		#pragma warning disable 1591

		#region Properties
		/// <summary>
		/// This value is not cached; it is asked of the panel on every read, and each setter raises
		/// its name so bindings read it again.
		/// </summary>
		public bool CanRevertHotspot { get { return _propertiesPanel.CanRevertHotspot(); } }
		public ITimelineLengthViewModel TimelineLengthViewModel { get; private set; }
		public WPFCommonFiles.ProjectEditRate.IProjectEditRateViewModel ProjectEditRateViewModel { get; private set; }

		public bool HasMarkers
		{
			get
			{
				// This is false both when no marker list has been set and when the list is empty.
				return Markers != null && Markers.Any();
			}
		}

		public bool ShowHotspotProperties
		{
			get
			{
				// The section shows when a hotspot effect is itself selected. It also shows when
				// the provider's show-all flag is set and the selected media carries a hotspot. A
				// hotspot that is only on the media stays hidden while the flag is off.
				return _hotspotSelected || (EffectsInfoProvider.ShowAllEffectsOnMedia && _hotspotOnSelectedMedia);
			}
		}

		/// <summary>
		/// These are computed on each read from the provider's dictionaries, keyed by effect type,
		/// so they never go stale.
		/// </summary>
		private bool _hotspotSelected
		{
			get
			{
				return EffectsInfoProvider.EffectsSelected.ContainsKey(EffectType.Hotspot);
			}
		}

		private bool _hotspotOnSelectedMedia
		{
			get
			{
				return EffectsInfoProvider.EffectsOnSelectedMedia.ContainsKey(EffectType.Hotspot);
			}
		}

		public IHistoryFreezer HistoryFreezer { get { return _historyFreezer; } }

		public IEffectsInfoProvider EffectsInfoProvider { get; private set; }

		private bool? _hotspotPauseAtEnd;
		public bool? HotspotPauseAtEnd
		{
			get
			{
				return _hotspotPauseAtEnd;
			}
			set
			{
				if (SetProperty(ref _hotspotPauseAtEnd, value))
				{
					// A null value is stored and notified but not sent, because the panel call
					// needs a definite bool.
					if (_hotspotPauseAtEnd != null)
					{
						_propertiesPanel.ChangeHotspotPauseAtEndValue(_hotspotPauseAtEnd.Value);
					}
					OnPropertyChanged("HotspotPauseAtEnd");
					OnPropertyChanged("CanRevertHotspot");
				}
			}
		}

		private bool _hotspotJumpToURL;
		public bool HotspotJumpToURL
		{
			get
			{
				return _hotspotJumpToURL;
			}
			set
			{
				if (SetProperty(ref _hotspotJumpToURL, value))
				{
					// Only a value of true sends a jump type. Clearing a flag just records it,
					// because selecting another type sets that type's own flag to true, and that
					// call tells the panel.
					if (value)
					{
						_propertiesPanel.ChangeHotspotType(HotspotJumpTypes.URL);
					}
					OnPropertyChanged("HotspotJumpToURL");
					OnPropertyChanged("CanRevertHotspot");
				}
			}
		}

		private string _hotspotURLText;
		public string HotspotURLText
		{
			get
			{
				return _hotspotURLText;
			}
			set
			{
				if (SetProperty(ref _hotspotURLText, value))
				{
					// The field already holds the raw text at this point. If the fixed-up text has
					// no protocol, the method returns early: the raw text stays and nothing is
					// sent. Otherwise the fixed-up text replaces the field and goes to the panel.
					string urlText = value;
					EffectTypeHelper.FixUpHotspotURL(ref urlText);
					if (!EffectTypeHelper.HasHotspotProtocol(urlText))
					{
						return;
					}
					_hotspotURLText = urlText;
					_propertiesPanel.ChangeHotspotURL(urlText);
					OnPropertyChanged("HotspotURLText");
					OnPropertyChanged("CanRevertHotspot");
				}
			}
		}

		private bool? _hotspotOpenURLInNewTab;
		public bool? HotspotOpenURLInNewTab
		{
			get
			{
				return _hotspotOpenURLInNewTab;
			}
			set
			{
				if (SetProperty(ref _hotspotOpenURLInNewTab, value))
				{
					if (_hotspotOpenURLInNewTab != null)
					{
						_propertiesPanel.ChangeHotspotOpenInNewTab(_hotspotOpenURLInNewTab.Value);
					}
					OnPropertyChanged("HotspotOpenURLInNewTab");
					OnPropertyChanged("CanRevertHotspot");
				}
			}
		}

		private bool _hotspotGoToMarker;
		public bool HotspotGoToMarker
		{
			get
			{
				return _hotspotGoToMarker;
			}
			set
			{
				if (SetProperty(ref _hotspotGoToMarker, value))
				{
					if (value)
					{
						// When switching to a marker jump with no marker chosen, a new MarkerItem
						// is built from the first marker. For markers [A, B], it is built from A.
						// The field is set directly, so the HotspotSelectedMarker setter and its
						// panel call are not triggered here.
						if (_hotspotSelectedMarker == null && _markers != null && _markers.Any())
						{
							_hotspotSelectedMarker = new MarkerItem(_markers[0]);
						}
						if (_hotspotSelectedMarker != null)
						{
							_propertiesPanel.ChangeHotspotGotoMarker(_hotspotSelectedMarker);
						}
					}
					OnPropertyChanged("HotspotGoToMarker");
					OnPropertyChanged("CanRevertHotspot");
				}
			}
		}

		private MarkerItem _hotspotSelectedMarker;
		public MarkerItem HotspotSelectedMarker
		{
			get { return _hotspotSelectedMarker; }
			set
			{
				if (SetProperty(ref _hotspotSelectedMarker, value))
				{
					if (_hotspotSelectedMarker != null)
					{
						_propertiesPanel.ChangeHotspotGotoMarker(_hotspotSelectedMarker);
					}
					OnPropertyChanged("HotspotSelectedMarker");
					OnPropertyChanged("CanRevertHotspot");
				}
			}
		}

		private bool _hotspotGoToFrame;
		public bool HotspotGoToFrame
		{
			get
			{
				return _hotspotGoToFrame;
			}
			set
			{
				if (SetProperty(ref _hotspotGoToFrame, value))
				{
					if (value)
					{
						// The time sent is the minute, second and frame values already stored, not
						// values passed in.
						_propertiesPanel.ChangeHotspotGotoTime(_hotspotGotoFrameMinute, _hotspotGotoFrameSecond, _hotspotGotoFrameFrame);
					}
					OnPropertyChanged("HotspotGoToFrame");
					OnPropertyChanged("CanRevertHotspot");
				}
			}
		}

		private int _hotspotGotoFrameMinute;
		public int HotspotGotoFrameMinute
		{
			get
			{
				return _hotspotGotoFrameMinute;
			}
			set
			{
				// Negative minutes are silently ignored. There is no upper limit.
				if (value < 0)
				{
					return;
				}
				if (SetProperty(ref _hotspotGotoFrameMinute, value))
				{
					// Any change to a time part sends the whole time, whether or not go-to-frame
					// is the active jump type.
					_propertiesPanel.ChangeHotspotGotoTime(_hotspotGotoFrameMinute, _hotspotGotoFrameSecond, _hotspotGotoFrameFrame);
					OnPropertyChanged("HotspotGotoFrameMinute");
					OnPropertyChanged("CanRevertHotspot");
				}
			}
		}

		private int _hotspotGotoFrameSecond;
		public int HotspotGotoFrameSecond
		{
			get
			{
				return _hotspotGotoFrameSecond;
			}
			set
			{
				// Seconds outside 0 to 59 are silently ignored, and the previous value is kept.
				if (value < 0 || value > 59)
				{
					return;
				}
				if (SetProperty(ref _hotspotGotoFrameSecond, value))
				{
					_propertiesPanel.ChangeHotspotGotoTime(_hotspotGotoFrameMinute, _hotspotGotoFrameSecond, _hotspotGotoFrameFrame);
					OnPropertyChanged("HotspotGotoFrameSecond");
					OnPropertyChanged("CanRevertHotspot");
				}
			}
		}

		private int _hotspotGotoFrameFrame;
		public int HotspotGotoFrameFrame
		{
			get
			{
				return _hotspotGotoFrameFrame;
			}
			set
			{
				// The frame must be below the edit rate as an int. When EditRate converts to 30,
				// frames 0 to 29 are accepted and 30 is ignored.
				if (value < 0 || value >= (int)ProjectEditRateViewModel.EditRate)
				{
					return;
				}
				if (SetProperty(ref _hotspotGotoFrameFrame, value))
				{
					_propertiesPanel.ChangeHotspotGotoTime(_hotspotGotoFrameMinute, _hotspotGotoFrameSecond, _hotspotGotoFrameFrame);
					OnPropertyChanged("HotspotGotoFrameFrame");
					OnPropertyChanged("CanRevertHotspot");
				}
			}

		}

		private bool _hotspotClickToContinue;
		public bool HotspotClickToContinue
		{
			get
			{
				return _hotspotClickToContinue;
			}
			set
			{
				if (SetProperty(ref _hotspotClickToContinue, value))
				{
					if (value)
					{
						_propertiesPanel.ChangeHotspotType(HotspotJumpTypes.ClickToContinue);
					}
					OnPropertyChanged("HotspotClickToContinue");
					OnPropertyChanged("CanRevertHotspot");
				}
			}
		}

		private ObservableCollection<MarkerItem> _markers;
		public ObservableCollection<MarkerItem> Markers
		{
			get { return _markers; }
			set
			{
				// Replacing the list makes the marker-availability and selected-marker bindings
				// read again.
				if (SetProperty(ref _markers, value))
				{
					OnPropertyChanged("HasMarkers");
					OnPropertyChanged("HotspotSelectedMarker");
				}
			}
		}

		private ICommand _hotspotCurrentPositionCommand;
		public ICommand HotspotCurrentPositionCommand
		{
			// Each command is created on first access and then reused, and it can always execute.
			get { return _hotspotCurrentPositionCommand ?? (_hotspotCurrentPositionCommand = new RelayCommand(() => _propertiesPanel.HotspotCurrentPosition(), () => true)); }
		}

		private ICommand _testHotspotCommand;
		public ICommand TestHotspotCommand
		{
			get { return _testHotspotCommand ?? (_testHotspotCommand = new RelayCommand(() => _propertiesPanel.TestHotspot(), () => true)); }
		}

		private ICommand _RevertHotspotCommand;
		public ICommand RevertHotspotCommand
		{
			get { return _RevertHotspotCommand ?? (_RevertHotspotCommand = new RelayCommand(() => _propertiesPanel.RevertHotSpot(), () => true)); }
		}
		#endregion

		#region Public Methods
		public void UpdateMarkerProperties(MarkersEventArgs args)
		{
			// The markers are wrapped in a new collection, so setting Markers always assigns a new
			// instance.
			Markers = new ObservableCollection<MarkerItem>(args.Markers);
		}

		public void UpdateHotspotProperties(HotspotEventArgs args)
		{
			// The marker is set before the jump flags. That way, when HotspotGoToMarker turns true
			// it finds the supplied marker instead of defaulting to the first one.
			HotspotSelectedMarker = args.CurrentMarker;
			HotspotPauseAtEnd = args.HotspotPauseAtEnd;
			// All four flags come from one jump type: at most one is true, and all are false for
			// any other type.
			HotspotJumpToURL = (args.HotspotJumpType == HotspotJumpTypes.URL);
			HotspotGoToMarker = (args.HotspotJumpType == HotspotJumpTypes.Marker);
			HotspotGoToFrame = (args.HotspotJumpType == HotspotJumpTypes.Time);
			HotspotClickToContinue = (args.HotspotJumpType == HotspotJumpTypes.ClickToContinue);
			// This goes through the URL setter, so text without a protocol is stored but not sent.
			HotspotURLText = args.HotspotJumpURL;
			HotspotOpenURLInNewTab = args.HotspotOpenInNewTab;
			// The time is split into minute, second and frame using the edit rate. Each setter
			// sends the full time with the parts not yet updated, so the panel sees the
			// intermediate combinations. A part out of its range is dropped, and its old value
			// stays.
			HotspotGotoFrameMinute = TimeHelper.GetMinutesOnly(ProjectEditRateViewModel.EditRate, args.HotspotJumpTime);
			HotspotGotoFrameSecond = TimeHelper.GetSecondsOnly(ProjectEditRateViewModel.EditRate, args.HotspotJumpTime);
			HotspotGotoFrameFrame = TimeHelper.GetFramesOnly(ProjectEditRateViewModel.EditRate, args.HotspotJumpTime);
		}

		/// <summary>
		/// ShowHotspotProperties is computed from the provider when read, so this must be called
		/// after the selection changes for bindings to refresh.
		/// </summary>
		public void UpdateHotspotState()
		{
			OnPropertyChanged("ShowHotspotProperties");
			OnPropertyChanged("AnyVisualPropertiesShowing");
		}

		#endregion

		#region Fields
		private readonly IPropertiesPanel _propertiesPanel;
		private readonly IGetPropertySetter _getPropertySetter;
		private readonly IHistoryFreezer _historyFreezer;
		#endregion

#pragma warning restore 1591
	}
}
