/*
 * Chooses which properties panel view to show after selection changes or effect picks.
 * OpenPropertiesPanelOnSelectionChange switches to the text tab while text is being edited. It
 * then handles either a media selection change or, failing that, an effect selection change,
 * opening the panel through the shared visual state. Every tab switch goes through the tab
 * manager: first the tab is recorded as manually selected, then SetSelectedTab is called. Picking
 * an effect can also start cursor path or media path editing, and it sets ScrollToBottom for the
 * view.
 */
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using Prism.Mvvm;
using System.Linq;
using WPFCommonFiles;
using WPFCommonFiles.CursorPath;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.MediaPath;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.SelectionLogic;

namespace WPFPropertiesPanel.ViewModel
{
    public class PropertiesPanelViewChanger : ViewModelBase, IPropertiesPanelViewChanger
    {
        ITimelineSelectionState _timelineSelectionState;
        IPropertiesPanelVisualState _propertiesPanelVisualState;
        ISelectedTabManager _selectedTabManager;
        ICursorPathEditCoordinator _cursorPathEditCoordinator;
        IMediaPathEditCoordinator _mediaPathEditCoordinator;
        bool _scrollToBottom;

        public PropertiesPanelViewChanger(ITimelineSelectionState timelineSelectionState,
            IPropertiesPanelVisualState propertiesPanelVisualState,
            ISelectedTabManager selectedTabManager,
            ICursorPathEditCoordinator cursorPathEditCoordinator,
            IMediaPathEditCoordinator mediaPathEditCoordinator)
        {
            _timelineSelectionState = timelineSelectionState ?? throw new System.ArgumentNullException(nameof(timelineSelectionState));
            _propertiesPanelVisualState = propertiesPanelVisualState ?? throw new System.ArgumentNullException(nameof(propertiesPanelVisualState));
            _selectedTabManager = selectedTabManager ?? throw new System.ArgumentNullException(nameof(selectedTabManager));
            _cursorPathEditCoordinator = cursorPathEditCoordinator ?? throw new System.ArgumentNullException(nameof(cursorPathEditCoordinator));
            _mediaPathEditCoordinator = mediaPathEditCoordinator ?? throw new System.ArgumentNullException(nameof(mediaPathEditCoordinator));
        }

        public bool ScrollToBottom { get => _scrollToBottom; set => SetProperty(ref _scrollToBottom, value); }

        /// <summary>
        /// Null args are ignored. The text tab switch happens on its own. A media selection change
        /// takes priority, so when both the media and the effect flags are set, the effect branch
        /// is skipped.
        /// </summary>
        public void OpenPropertiesPanelOnSelectionChange(UpdateUIEventArgs updateUIArgs)
        {
            if (updateUIArgs is null) return;

            if (updateUIArgs.IsEditingText)
            {
                ChangeMediaView(MediaTabType.Text);
            }

            if (updateUIArgs.MediaSelectionChanged)
            {
                OpenPropertiesForMediaSelection();
            }
            else if (updateUIArgs.EffectSelectionChanged)
            {
                OpenPropertiesForEffectSelection(updateUIArgs.EffectSelectionArgs);
            }
        }

        void OpenPropertiesForMediaSelection()
        {
            // With multiple items selected, the panel stays as it is. Quick-properties media is
            // checked before placeholder media, and if neither applies nothing happens.
            if (_timelineSelectionState.Multiselect) return;

            if (_timelineSelectionState.MediaWithQuickPropertiesSelected)
            {
                OpenPropertiesToMediaTab(MediaTabType.ImageVideoColorQuick);
            }
            else if (_timelineSelectionState.PlaceholderMediaSelected)
            {
                OpenPropertiesToMediaTab(MediaTabType.Picker);
            }
        }

        void OpenPropertiesForEffectSelection(EffectSelectionArgs effectSelectionArgs)
        {
            // This opens the panel but does not change the tab. It fires only when at least one
            // effect in the selection has the exact model name "DeviceFrameEffect".
            if (effectSelectionArgs.EffectsInSelection.Any(e => e.ModelName == "DeviceFrameEffect"))
            {
                _propertiesPanelVisualState.IsPanelOpen = true;
            }
        }

        void OpenPropertiesToMediaTab(MediaTabType mediaTabType)
        {
            _propertiesPanelVisualState.IsPanelOpen = true;
            ChangeMediaView(mediaTabType);
        }

        /// <summary>
        /// Order matters here: the manual choice is recorded first so that SetSelectedTab has a
        /// choice to apply.
        /// </summary>
        public void ChangeMediaView(MediaTabType mediaTabType)
        {
            _selectedTabManager.SetManuallySelectedTab(mediaTabType);
            _selectedTabManager.SetSelectedTab();
        }

        public void ChangeMediaViewForEffect(string effectCategoryName, string effectModelName)
        {
            _selectedTabManager.SetManuallySelectedTabForEffect(effectCategoryName, effectModelName);
            _selectedTabManager.SetSelectedTab();

            // Model names are compared exactly and are case-sensitive. Editing starts only when
            // the matching coordinator reports that it can start; otherwise only the tab changes.
            if (effectModelName == "CursorPath" && _cursorPathEditCoordinator.CanEdit())
            {
                _cursorPathEditCoordinator.StartEditing();
            }
            else if (effectModelName == "MediaPath" && _mediaPathEditCoordinator.CanTurnOnEditMode())
            {
                _mediaPathEditCoordinator.TurnOnEditMode();
            }

            // This is true for every effect except "Clip Speed" and "Hot Spot". For example,
            // "CursorPath" gives true and "Hot Spot" gives false.
            ScrollToBottom = effectModelName != "Clip Speed" && effectModelName != "Hot Spot";
        }
    }
}
