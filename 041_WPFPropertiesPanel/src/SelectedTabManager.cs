/*
 * Decides which properties-panel tab to show from the timeline selection and the shared
 * tab-visibility flags, while remembering the tab last chosen. A user pick or an added effect sets
 * the remembered tab. GetCurrentTab keeps that tab only while the selection still supports it, and
 * otherwise falls back to DefaultMediaTab's priority order. SetSelectedTab writes the resolved tab
 * into SelectedTabIndex with the manual flag cleared, so programmatic changes do not overwrite the
 * remembered choice. The integer index is cast straight to MediaTabType, so the panel's tab order
 * must match the enum's.
 */
using System;
using System.Runtime.CompilerServices;
using WPFCommonFiles.DataTypes;
using WPFPropertiesPanel.SelectionLogic;
using static WPFPropertiesPanel.MediaTabType;

namespace WPFPropertiesPanel
{
    public class SelectedTabManager : WPFCommonViewModel.ViewModel.ViewModelBase
    {
        
        private readonly ITimelineSelectionState _timelineSelectionState;

        /// <summary>
        /// Both dependencies are required; a null throws ArgumentNullException naming that
        /// parameter.
        /// </summary>
        public SelectedTabManager(ITimelineSelectionState timelineSelectionState, ISelectedTabState selectedTabState)
        {
            if (timelineSelectionState == null)
            {
                throw new System.ArgumentNullException("timelineSelectionState");
            }
            if (selectedTabState == null)
            {
                throw new System.ArgumentNullException("selectedTabState");
            }
            SelectedTabState = selectedTabState;
            _timelineSelectionState = timelineSelectionState;
        }

        public ISelectedTabState SelectedTabState { get; set; }

        /// <summary>
        /// Example: a remembered AudioTab with no audio selected falls back to DefaultMediaTab, but
        /// with audio selected it stays AudioTab. Unspecified and unknown values always use the
        /// default.
        /// </summary>
        public MediaTabType GetCurrentTab()
        {
            switch (_manuallySelectedTab)
            {
                case MediaTabType.QuickPropertiesTab:
                    // Quick properties is refused when IsTabContainerAlreadyFull, the same test
                    // DefaultMediaTab applies first.
                    return  (_timelineSelectionState.MediaWithQuickPropertiesSelected && !IsTabContainerAlreadyFull) ? _manuallySelectedTab : DefaultMediaTab();
                case MediaTabType.TextTab:
                    return (_timelineSelectionState.AnnotationSelected && SelectedTabState.ShowTextTab) ? _manuallySelectedTab : DefaultMediaTab();
                case MediaTabType.AnnotationTab:
                    return (_timelineSelectionState.AnnotationSelected && SelectedTabState.ShowAnnotationTab) ? _manuallySelectedTab : DefaultMediaTab();
                case MediaTabType.VisualTab:
                    // The visual tab also stays valid for annotation selections, not only for
                    // visual media.
                    return (_timelineSelectionState.AnnotationSelected || _timelineSelectionState.VisualMediaSelected) ? _manuallySelectedTab : DefaultMediaTab();
                case MediaTabType.CursorTab:
                    return SelectedTabState.ShowBasicCursorProperties ? _manuallySelectedTab : DefaultMediaTab();
                case MediaTabType.AudioTab:
                    return _timelineSelectionState.AudioMediaSelected ? _manuallySelectedTab : DefaultMediaTab();
                case MediaTabType.BehaviorsTab:
                    return ( _timelineSelectionState.VisualMediaSelected && SelectedTabState.ShowBehaviorsTab) ? _manuallySelectedTab : DefaultMediaTab();
                case MediaTabType.Unspecified:
                default:
                    return DefaultMediaTab();
            }
            
        }
        /// <summary>
        /// The first match wins: quick properties unless the container is full, then text-only
        /// callout, annotation, visual media, and audio. The text and annotation choices are
        /// skipped while a hotspot-only callout is selected. With none of these selected it returns
        /// Unspecified.
        /// </summary>
        protected MediaTabType DefaultMediaTab()
        {
            if (_timelineSelectionState.MediaWithQuickPropertiesSelected && !IsTabContainerAlreadyFull)
                return MediaTabType.QuickPropertiesTab;
            else if (_timelineSelectionState.TextOnlyCalloutSelected && !_timelineSelectionState.HotspotOnlyCalloutSelected)
                return MediaTabType.TextTab;
            else if (_timelineSelectionState.AnnotationSelected && !_timelineSelectionState.HotspotOnlyCalloutSelected)
                return MediaTabType.AnnotationTab;
            else if (_timelineSelectionState.VisualMediaSelected)
                return MediaTabType.VisualTab;
            else if (_timelineSelectionState.AudioMediaSelected)
                return MediaTabType.AudioTab;
            else
                return MediaTabType.Unspecified;
        }
        /// <summary>
        /// Points the remembered tab at the tab owning the new effect's category, so the next
        /// GetCurrentTab shows it if the selection allows. Categories not listed reset it to
        /// Unspecified.
        /// </summary>
        public void AddedEffect(EffectCategory effectCat)
        {
            switch (effectCat)
            {
                case EffectCategory.Filter:
                case EffectCategory.Transition:
                case EffectCategory.Visual:
                    _manuallySelectedTab = MediaTabType.VisualTab;
                    break;
                case EffectCategory.Audio:
                case EffectCategory.Volume:
                    _manuallySelectedTab = MediaTabType.AudioTab;
                    break;
                case EffectCategory.Cursor:
                    _manuallySelectedTab = MediaTabType.CursorTab;
                    break;
                case EffectCategory.Behavior:
                    _manuallySelectedTab = MediaTabType.BehaviorsTab;
                    break;
                default:
                    _manuallySelectedTab = MediaTabType.Unspecified;
                    break;
            }
        }

        /// <summary>
        /// While true, index changes are treated as user picks and update the remembered tab;
        /// SetSelectedTab clears it around its own assignment.
        /// </summary>
        private bool _manuallySelectingTab = true;
        protected MediaTabType _manuallySelectedTab = MediaTabType.Unspecified;

        public void SetManuallySelectedTab(MediaTabType tab)
        {
            _manuallySelectedTab = tab;
        }
        /// <summary>
        /// Also restores the manual flag, so later index changes count as user picks again.
        /// </summary>
        public void ResetManuallySelectedTab()
        {
            _manuallySelectedTab = MediaTabType.Unspecified;
            _manuallySelectingTab = true;
        }
        /// <summary>
        /// True only when visual and audio media are both selected and all four optional tabs are
        /// shown; in that case quick properties is never chosen.
        /// </summary>
        public bool IsTabContainerAlreadyFull
        {
            get
            {
                return (_timelineSelectionState.VisualMediaSelected &&
                    _timelineSelectionState.AudioMediaSelected &&
                    SelectedTabState.ShowTextTab &&
                    SelectedTabState.ShowAnnotationTab &&
                    SelectedTabState.ShowBasicCursorProperties &&
                    SelectedTabState.ShowBehaviorsTab);
            }
        }
        public event EventHandler<SelectedTabChangedEventArgs> SelectedTabChanged;
        private int _selectedTabIndex;
        public int SelectedTabIndex
        {
            get
            {
                return _selectedTabIndex;
            }
            set
            {
                // SetProperty returns false for an unchanged value, so repeating the same index
                // neither remembers a tab nor raises SelectedTabChanged.
                if (SetProperty(ref _selectedTabIndex, value))
                {
                    if (_manuallySelectingTab)
                    {
                        // Example: index 2 becomes AudioTab, because the enum counts from
                        // QuickPropertiesTab as 0.
                        SetManuallySelectedTab((MediaTabType)_selectedTabIndex);
                    }
                    SelectedTabChanged?.Invoke(this, new SelectedTabChangedEventArgs() { SelectedTabIndex = value, ManuallySelectingTab = _manuallySelectingTab });
                    OnPropertyChanged("SelectedTabIndex");
                }
            }
        }

        public void SetSelectedTab()
        {
            // Clearing the flag keeps the resolved tab from replacing the remembered choice; it is
            // set back to true right after.
            _manuallySelectingTab = false;
            SelectedTabIndex = (int)GetCurrentTab();
            _manuallySelectingTab = true;
        }
        /// <summary>
        /// Copies the tab-visibility flags from the event args into the shared state, with
        /// HasCalloutText driving the text tab. The tab is reselected only when the behaviors tab
        /// is hidden.
        /// </summary>
        public void UpdateSelectedTabs(WPFCommonFiles.BasicEventArgs args)
        {
            SelectedTabState.ShowTextTab = args.HasCalloutText;
            SelectedTabState.ShowAnnotationTab = args.ShowAnnotationTab;
            SelectedTabState.ShowBasicCursorProperties = args.ShowBasicCursorProperties;
            SelectedTabState.ShowBehaviorsTab = args.ShowBehaviorsTab;

            if (!args.ShowBehaviorsTab)
                SetSelectedTab();
        }
    }

}
