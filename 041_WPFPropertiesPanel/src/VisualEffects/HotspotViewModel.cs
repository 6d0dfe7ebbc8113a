/*
 * Holds the editable settings of a hotspot effect and mirrors each user edit back to the panel
 * through IPropertiesPanel. When a value changes, its setter stores the field and forwards the new
 * value with the matching Change* call. It then raises change events for itself and for
 * CanRevertHotspot, which is always read live from the panel. UpdateUI pulls HotspotEventArgs from
 * the panel, and UpdateHotspotProperties spreads them over the same setters, so a reload also
 * sends changed values back. The go-to time is kept as minute, second and frame parts, and
 * ConvertToTime recombines them into time units whenever one part changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using InteropDependencies;
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ProjectEditRate;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFElementsRes.Properties;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.ViewModel;
using WPFSharedFiles.Extensions;
using SharedManagedTypes;
using HotspotEventArgs = WPFCommonFiles.HotspotEventArgs;

namespace WPFPropertiesPanel.VisualEffects
{
	public class HotspotViewModel : ViewModelBase, IHotspotViewModel
	{
		private readonly IPropertiesPanel _propertiesPanel;
    private readonly IReusableDialogWrapper _reusableDialogWrapper;
		/// <summary>
		/// A null value is stored but never forwarded to the panel, because the setter only passes
		/// a value on when HasValue is true; the same holds for _hotspotOpenURLInNewTab.
		/// </summary>
		private bool? _hotspotPauseAtEnd;
		private bool _hotspotJumpToURL;
		private string _hotspotURLText;
		private bool? _hotspotOpenURLInNewTab;
		private bool _hotspotGoToMarker;
		private Marker _hotspotSelectedMarker;
		private bool _hotspotGoToFrame;
		private int _hotspotGotoFrameMinute;
		private int _hotspotGotoFrameSecond;
		private int _hotspotGotoFrameFrame;
		private bool _hotspotClickToContinue;

    public ITimelineLengthViewModel TimelineLengthViewModel { get; }
    public IProjectRatesProvider ProjectRatesProvider { get; }
    public ITimelineSelectionState TimelineSelectionState { get; }
    public IEffectModifier EffectModifier { get; }
    public IPropertiesExpander PropertiesExpander { get; }


		public HotspotViewModel(ITimelineSelectionState timelineSelectionState,
    IPropertiesPanel propertiesPanel, ITimelineLengthViewModel timelineLengthViewModel,
    IProjectRatesProvider projectRatesProvider, IEffectModifier effectModifier, IReusableDialogWrapper reusableDialogWrapper)
		{
			TimelineSelectionState =
      timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
      _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
      TimelineLengthViewModel =
        timelineLengthViewModel ?? throw new ArgumentNullException(nameof(timelineLengthViewModel));
      ProjectRatesProvider =
        projectRatesProvider ?? throw new ArgumentNullException(nameof(projectRatesProvider));
      EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
      _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
      PropertiesExpander = new PropertiesExpander();
      // Keeps HasMarkers in step with the collection, so clearing or changing Markers raises its
      // change event.
      Markers.CollectionChanged += (o, e) => OnPropertyChanged("HasMarkers");
		}
		public ObservableCollection<Marker> Markers { get; } = new();

		public EffectDef EffectDef
		{
			get { return EffectCollections.HotSpotDef; }
		}

		public bool CanRevertHotspot
		{
			get { return _propertiesPanel.CanRevertHotspot(); }
		}

		public bool HasMarkers
		{
			get { return this.Markers.Any(); }
		}

		public bool? HotspotPauseAtEnd
		{
			get => _hotspotPauseAtEnd;
			set
			{
				if (SetProperty(ref _hotspotPauseAtEnd, value))
				{
          if (_hotspotPauseAtEnd.HasValue) 
            _propertiesPanel.ChangeHotspotPauseAtEndValue(_hotspotPauseAtEnd.Value);
  				OnPropertyChanged("HotspotPauseAtEnd");
					OnPropertyChanged("CanRevertHotspot");
				}
			}
		}

		public bool HotspotJumpToURL
		{
			get => _hotspotJumpToURL;
			set
			{
				if (SetProperty(ref _hotspotJumpToURL, value))
				{
					// Only a change to true selects this jump type on the panel; a change to false
					// forwards nothing.
					if (value == true)
						_propertiesPanel.ChangeHotspotType(HotspotJumpTypes.JumpToURL);
					OnPropertyChanged("HotspotJumpToURL");
					OnPropertyChanged("CanRevertHotspot");
				}
			}
		}

		public string HotspotURLText
		{
			get => _hotspotURLText;
			set
			{
				if (SetProperty(ref _hotspotURLText, value))
				{
					// Only pass the URL on if it has a valid protocol
					if (!EffectHelper.HasHotspotProtocol(value))
						return;
					// Reached only for URLs that have a protocol; a URL without one stays in the
					// field, and TestHotspot checks it again before testing.
					_propertiesPanel.ChangeHotspotURL(value);
					OnPropertyChanged("HotspotURLText");
					OnPropertyChanged("CanRevertHotspot");
				}
			}
		}

		public bool? HotspotOpenURLInNewTab
		{
			get => _hotspotOpenURLInNewTab;
			set
			{
				if (SetProperty(ref _hotspotOpenURLInNewTab, value))
				{
          if (_hotspotOpenURLInNewTab.HasValue) 
            _propertiesPanel.ChangeHotspotOpenInNewTab(_hotspotOpenURLInNewTab.Value);
					OnPropertyChanged("HotspotOpenURLInNewTab");
					OnPropertyChanged("CanRevertHotspot");
				}
			}
		}

		public bool HotspotGoToMarker
		{
			get => _hotspotGoToMarker;
			set
			{
				if (SetProperty(ref _hotspotGoToMarker, value))
				{
					if (value == true)
					{
						// Turning this on with no marker chosen picks the first entry in Markers,
						// writing the field directly so the HotspotSelectedMarker setter does not
						// run; with no markers nothing is sent to the panel.
						if (_hotspotSelectedMarker == null && (Markers != null && Markers.Any()))
							_hotspotSelectedMarker = Markers.First();
						if (_hotspotSelectedMarker != null)
							_propertiesPanel.ChangeHotspotGotoMarker(_hotspotSelectedMarker);
					}
					OnPropertyChanged("HotspotGoToMarker");
					OnPropertyChanged("CanRevertHotspot");
				}
			}
		}

		public Marker HotspotSelectedMarker
		{
			get => _hotspotSelectedMarker;
			set
			{
				if (SetProperty(ref _hotspotSelectedMarker, value))
				{
					// Clearing the selection to null is kept locally and not sent to the panel.
					if (_hotspotSelectedMarker != null)
						_propertiesPanel.ChangeHotspotGotoMarker(_hotspotSelectedMarker);
					OnPropertyChanged("HotspotSelectedMarker");
					OnPropertyChanged("CanRevertHotspot");
				}
			}
		}

		public bool HotspotGoToFrame
		{
			get => _hotspotGoToFrame;
			set
			{
				if (SetProperty(ref _hotspotGoToFrame, value))
				{
					// The go-to time sent is rebuilt from the current minute, second and frame
					// fields.
					if (value == true)
						_propertiesPanel.ChangeHotspotGotoTime(ConvertToTime());
					OnPropertyChanged("HotspotGoToFrame");
					OnPropertyChanged("CanRevertHotspot");
				}
			}
		}

		public int HotspotGotoFrameMinute
		{
			get => _hotspotGotoFrameMinute;
			set
			{
				// range checking
				if (value < 0)
					return;
				if (SetProperty(ref _hotspotGotoFrameMinute, value))
				{
					_propertiesPanel.ChangeHotspotGotoTime(ConvertToTime());
					OnPropertyChanged("HotspotGotoFrameMinute");
					OnPropertyChanged("CanRevertHotspot");
				}
			}
		}

		public int HotspotGotoFrameSecond
		{
			get => _hotspotGotoFrameSecond;
			set
			{
				// range checking
				if (value < 0 || value > 59)
					return;
				if (SetProperty(ref _hotspotGotoFrameSecond, value))
				{
					_propertiesPanel.ChangeHotspotGotoTime(ConvertToTime());
					OnPropertyChanged("HotspotGotoFrameSecond");
					OnPropertyChanged("CanRevertHotspot");
				}
			}
		}

		public int HotspotGotoFrameFrame
		{
			get => _hotspotGotoFrameFrame;
			set
			{
				// range checking
				if (value < 0 || value >= ProjectRatesProvider.FrameRate)
					return;
				if (SetProperty(ref _hotspotGotoFrameFrame, value))
				{
					_propertiesPanel.ChangeHotspotGotoTime(ConvertToTime());
					OnPropertyChanged("HotspotGotoFrameFrame");
					OnPropertyChanged("CanRevertHotspot");
				}
			}
		}

		public double HotspotTimelineFrameRate
		{
			get { return ProjectRatesProvider.FrameRate; }
		}

		public bool HotspotClickToContinue
		{
			get => _hotspotClickToContinue;
			set
			{
				if (SetProperty(ref _hotspotClickToContinue, value))
				{
					if (value == true)
						_propertiesPanel.ChangeHotspotType(HotspotJumpTypes.ClickToContinue);
					OnPropertyChanged("HotspotClickToContinue");
					OnPropertyChanged("CanRevertHotspot");
				}
			}
		}

		private ICommand _hotspotCurrentPositionCommand;
		public ICommand HotspotCurrentPositionCommand
		{
			get
			{
				// Created on first access and cached; it can always execute and simply calls the
				// panel's HotspotCurrentPosition.
				return _hotspotCurrentPositionCommand ??
							 (_hotspotCurrentPositionCommand = new RelayCommand(() => _propertiesPanel.HotspotCurrentPosition(), () => true));
			}
		}

		private ICommand _testHotspotCommand;

    private void TestHotspot()
    {
			// A URL jump whose text lacks a protocol is not tested; a warning dialog is shown
			// instead.
			if (HotspotJumpToURL && !EffectHelper.HasHotspotProtocol(HotspotURLText))
			{
				_reusableDialogWrapper.ShowModal(Resources.IDS_Hotspot, Resources.IDS_URLValidationRuleText, MessageBoxContentImage.Warning);
				return;
			}
      _propertiesPanel.TestHotspot();
    }

    public ICommand TestHotspotCommand
		{
			get
			{
				return _testHotspotCommand ??
							 (_testHotspotCommand =
                 new RelayCommand(TestHotspot));
			}
		}

		private ICommand _RevertHotspotCommand;

		public ICommand RevertHotspotCommand
		{
			get
			{
				return _RevertHotspotCommand ??
							 (_RevertHotspotCommand = new RelayCommand(() => _propertiesPanel.RevertHotSpot(), () => true));
			}
		}

		public void UpdateHotspotProperties(HotspotEventArgs args)
		{
			// Markers is refilled before the selected marker is assigned, so the selection refers
			// to the new list; Clear also refreshes HasMarkers through the handler set in the
			// constructor.
			this.Markers.Clear();
			this.Markers.AddRange(args.Markers);

			// Each assignment goes through the public setter, so any value that differs from the
			// current field is also forwarded back to the panel.
			HotspotSelectedMarker = args.CurrentMarker;
			HotspotPauseAtEnd = args.HotspotPauseAtEnd;
			// At most one of the four flags becomes true, the one matching the jump type; for any
			// other type all four end false.
			HotspotJumpToURL = (args.HotspotJumpType == HotspotJumpTypes.JumpToURL) ? true : false;
			HotspotGoToMarker = (args.HotspotJumpType == HotspotJumpTypes.GoToMarker) ? true : false;
			HotspotGoToFrame = (args.HotspotJumpType == HotspotJumpTypes.GoToFrame) ? true : false;
			HotspotClickToContinue = (args.HotspotJumpType == HotspotJumpTypes.ClickToContinue) ? true : false;
			HotspotURLText = args.HotspotJumpURL;
			HotspotOpenURLInNewTab = args.HotspotOpenInNewTab;
			// The stored jump time is turned into a frame count using the project's duration per
			// frame, then split into minute, second and frame parts at the current frame rate;
			// each part's setter still applies its range check.
			var mediaDurationFrames = TimeHelper.TimeUnitsToFrame(args.HotspotJumpTime, ProjectRatesProvider.DurationPerFrame);
			HotspotGotoFrameMinute = TimeHelper.GetMinutesOnly(ProjectRatesProvider.FrameRate, mediaDurationFrames);
			HotspotGotoFrameSecond = TimeHelper.GetSecondsOnly(ProjectRatesProvider.FrameRate, mediaDurationFrames);
			HotspotGotoFrameFrame = TimeHelper.GetFramesOnly(ProjectRatesProvider.FrameRate, mediaDurationFrames);
			// HotspotTimelineFrameRate has no setter, so bindings re-read it only on this explicit
			// notice.
			OnPropertyChanged("HotspotTimelineFrameRate");
		}

		public void UpdateUI()
		{
			var hotspotEventArgs = _propertiesPanel.GetHotspotArgs();
			// With no hotspot data from the panel, the current values are left as they are.
			if (hotspotEventArgs != null)
				UpdateHotspotProperties(hotspotEventArgs);
		}

		private long ConvertToTime()
		{
			// Rebuilds a frame count from the three parts at the project frame rate, then converts
			// it to time units through DurationPerFrame.
			var mediaDurationFrames = TimeHelper.CalculateMediaDurationFramesFromParts(ProjectRatesProvider.FrameRate, HotspotGotoFrameMinute,
				HotspotGotoFrameSecond, HotspotGotoFrameFrame);
			return TimeHelper.FrameToTimeUnits(mediaDurationFrames, ProjectRatesProvider.DurationPerFrame);
		}
	}
}
