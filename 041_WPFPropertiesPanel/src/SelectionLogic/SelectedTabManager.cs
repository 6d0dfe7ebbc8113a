/*
 * Decides which media tab of the properties panel to show for the current timeline and callout
 * selection. It remembers the tab the user last picked. GetCurrentTab keeps that tab only while
 * the selection still supports it; otherwise DefaultMediaTab picks one by fixed priority. Changing
 * SelectedTabIndex raises SelectedTabChanged and, for a user change, stores the new tab as the
 * remembered one. SetSelectedTab applies the computed tab with that recording switched off, so
 * automatic switches do not overwrite the user's choice.
 */
using System;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Annotations;

namespace WPFPropertiesPanel.SelectionLogic;

public class SelectedTabManager : ViewModelBase, ISelectedTabManager
{
    private readonly ITimelineSelectionState _timelineSelectionState;
    private readonly ICalloutSelectionStateViewModel _calloutSelectionStateViewModel;
    private int _selectedTabIndex;
    /// <summary>
    /// True except while SetSelectedTab applies a computed tab; it decides whether an index change
    /// counts as a user choice.
    /// </summary>
    private bool _manuallySelectingTab = true;
    /// <summary>
    /// Default means no remembered choice, and it always falls through to DefaultMediaTab.
    /// </summary>
    private MediaTabType _manuallySelectedTab = MediaTabType.Default;

    public SelectedTabManager(
        ITimelineSelectionState timelineSelectionState,
        ICalloutSelectionStateViewModel calloutSelectionStateViewModel)
    {
        _timelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
        _calloutSelectionStateViewModel = calloutSelectionStateViewModel ?? throw new ArgumentNullException(nameof(calloutSelectionStateViewModel));
    }
        
    /// <summary>
    /// Each arm keeps the remembered tab only while its matching selection condition holds. For
    /// example, a remembered AudioEffects tab with only visual media selected fails its arm, so the
    /// result comes from DefaultMediaTab, such as VisualEffects.
    /// </summary>
    public MediaTabType GetCurrentTab()
    {
        // Behaviors and Cursor appear only here, so they are shown only after being picked
        // manually, because DefaultMediaTab never returns them.
        return _manuallySelectedTab switch
        {
            MediaTabType.QuickProperties when _timelineSelectionState.MediaWithQuickPropertiesSelected => _manuallySelectedTab,
            MediaTabType.Placeholder when _timelineSelectionState.PlaceholderMediaSelected => _manuallySelectedTab,
            MediaTabType.CalloutsText when _calloutSelectionStateViewModel.HasRemixTextCallout => _manuallySelectedTab,
            MediaTabType.Annotations when _timelineSelectionState.HasNonTextOnlyCalloutSelected => _manuallySelectedTab,
            MediaTabType.VisualEffects when _timelineSelectionState.AnnotationSelected || _timelineSelectionState.VisualMediaSelected => _manuallySelectedTab,
            MediaTabType.CursorAndPath when _timelineSelectionState.ShowCursorTab => _manuallySelectedTab,
            MediaTabType.AudioEffects when _timelineSelectionState.AudioMediaSelected => _manuallySelectedTab,
            MediaTabType.Behaviors when _timelineSelectionState.VisualMediaSelected && _timelineSelectionState.MediaWithBehaviorSelected => _manuallySelectedTab,
            MediaTabType.Rev when _timelineSelectionState.RevMediaSelected => _manuallySelectedTab,
            MediaTabType.Cursor when _timelineSelectionState.ShowCursorTab => _manuallySelectedTab,
            _ => DefaultMediaTab()
        };
    }

    /// <summary>
    /// Checks run in priority order and the first match wins, so rev media beats every other
    /// selection and Default is returned when nothing matches.
    /// </summary>
    private MediaTabType DefaultMediaTab()
    {
        if (_timelineSelectionState.RevMediaSelected)
        {
            return MediaTabType.Rev;
        }
        if (_timelineSelectionState.MediaWithQuickPropertiesSelected)
        {
            return MediaTabType.QuickProperties;
        }
        if (_timelineSelectionState.PlaceholderMediaSelected)
        {
            return MediaTabType.Placeholder;
        }
        if (_timelineSelectionState.TextOnlyCalloutSelected)
        {
            return MediaTabType.CalloutsText;
        }
        if (_timelineSelectionState.AnnotationSelected)
        {
            return MediaTabType.Annotations;
        }
        if (_timelineSelectionState.VisualMediaSelected)
        {
            return MediaTabType.VisualEffects;
        }
        if (_timelineSelectionState.AudioMediaSelected)
        {
            return MediaTabType.AudioEffects;
        }
        if (_timelineSelectionState.CursorPathEffectOnlySelected)
        {
            return MediaTabType.CursorAndPath;
        }

        return MediaTabType.Default;
    }

    /// <summary>
    /// Maps an effect to the tab it is edited on. The model name is tested first, so a CursorPath
    /// effect goes to CursorAndPath whatever its category. An unrecognised category stores Default,
    /// which leaves the choice to DefaultMediaTab.
    /// </summary>
    public void SetManuallySelectedTabForEffect(string effectCategoryName, string effectModelName)
    {
        if (effectModelName == "CursorPath")
        {
            _manuallySelectedTab =  MediaTabType.CursorAndPath;
        }
        else if (effectCategoryName == "categoryVisualEffects")
        {
            _manuallySelectedTab = MediaTabType.VisualEffects;
        }
        else if (effectCategoryName == "categoryAudioEffects")
        {
            _manuallySelectedTab = MediaTabType.AudioEffects;
        }
        else if (effectCategoryName == "categoryCursorEffects" || effectCategoryName == "categoryClickEffects")
        {
            _manuallySelectedTab = MediaTabType.CursorAndPath;
        }
        else if (effectCategoryName == "categoryBehaviors")
        {
            _manuallySelectedTab = MediaTabType.Behaviors;
        }
        else if (effectCategoryName == "caption")
        {
            _manuallySelectedTab = MediaTabType.VisualEffects;
        }
        else
        {
            _manuallySelectedTab = MediaTabType.Default;
        }
    }

    public void SetManuallySelectedTab(MediaTabType mediaTabType)
    {
        _manuallySelectedTab = mediaTabType;
    }

    public void ResetManuallySelectedTab()
    {
        _manuallySelectedTab = MediaTabType.Default;
        // Also restores user-recording mode in case it was left off.
        _manuallySelectingTab = true;
    }

    public event EventHandler<SelectedTabChangedEventArgs>? SelectedTabChanged;

    /// <summary>
    /// The index is cast directly to MediaTabType, so each tab index must equal its enum value.
    /// </summary>
    public int SelectedTabIndex
    {
        get => _selectedTabIndex;
        set
        {
            // An unchanged index does nothing, so no event is raised and the remembered tab stays
            // as it was.
            if (SetProperty(ref _selectedTabIndex, value))
            {
                // Only user-driven changes are remembered, because SetSelectedTab clears this flag
                // while it runs.
                if (_manuallySelectingTab)
                {
                    SetManuallySelectedTab((MediaTabType)_selectedTabIndex);
                }
                // Listeners receive the flag so they can tell user clicks apart from automatic
                // switches.
                SelectedTabChanged?.Invoke(this, new SelectedTabChangedEventArgs
                {
                    SelectedTabIndex = value,
                    ManuallySelectingTab = _manuallySelectingTab
                });
                OnPropertyChanged(nameof(SelectedTabIndex));
            }
        }
    }

    public void SetSelectedTab()
    {
        // Recording is suspended so the computed tab does not replace the remembered one. For
        // example, after an automatic switch to VisualEffects, selecting audio media again still
        // returns to a remembered AudioEffects tab.
        _manuallySelectingTab = false;
        SelectedTabIndex = (int)GetCurrentTab();
        // Restored afterwards so later index changes count as user choices again.
        _manuallySelectingTab = true;
    }
}
