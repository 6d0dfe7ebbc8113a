/*
 * View model for one transition in the tool panel. Its command applies the transition to the
 * selected media on the active track. The command is enabled only while the editor's track gate
 * reports valid media selected for a transition. Running it adds the transition, records an
 * analytics event and tells the transition manager it was the last one applied. The favorite and
 * drag state passed in are exposed unchanged.
 */
using System;
using System.Windows.Input;

using WPFCommonFiles.Drags;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Favorites;
using WPFCommonFiles.Transitions;
using WPFCommonFiles.Analytics;

using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Helpers;

using WPFCommonFiles.Menus;


namespace WPFCamtasia.ViewModel
{
    public class ToolPanelTransitionControlViewModel : ViewModelBase, IToolPanelTransitionControlViewModel, IFavoriteable
    {
        #region Member Variables

        private readonly ITransitionManager _transitionManager;
        private readonly IEditorInterop _editorInterop;

        private readonly IEditingAnalyticsEventTracker _editingAnalyticsEventTrackerTracker;

        #endregion

        #region Constructor

        /// <summary>
        /// A null analytics tracker or drag state throws ArgumentNullException. InternalName is
        /// derived once from displayName here.
        /// </summary>
        public ToolPanelTransitionControlViewModel(ITransitionManager parent, IEditorInterop editorInterop, TransitionCategory category, string displayName, IFavoriteItemViewModel favoriteItemViewModel, IEditingAnalyticsEventTracker editingAnalyticsEventTrackerTracker, IDragState dragState)
        {
            _transitionManager = parent;
            _editorInterop = editorInterop;
            _editingAnalyticsEventTrackerTracker = editingAnalyticsEventTrackerTracker ?? throw new ArgumentNullException(nameof(editingAnalyticsEventTrackerTracker));
            DisplayName = displayName;
            InternalName = TransitionTypeHelper.InternalNameFromDisplayName(displayName);
            Category = category;
            FavoriteViewModel = favoriteItemViewModel;

            DragState = dragState ?? throw new ArgumentNullException(nameof(dragState));
        }
        #endregion

        public bool IsValidMediaSelected()
        {
            // With no active track there is nothing to apply to, so the result is false.
            ITrack activeTrack = _editorInterop.GetTrackGate();
            return activeTrack != null && activeTrack.IsValidMediaForTransitionSelected();
        }

        /// <summary>
        /// A null name, as when the command runs without a parameter, falls back to InternalName.
        /// With no active track nothing happens: no transition is added, no analytics event is sent
        /// and the last-applied transition is not updated. Otherwise the transition is added first,
        /// then the analytics event is recorded, and the manager is told last.
        /// </summary>
        private void AddTransitionToSelectedMedia(string transitionName = null)
        {
            ITrack activeTrack = _editorInterop.GetTrackGate();
            if (activeTrack != null)
            {
                transitionName = transitionName ?? InternalName;
                activeTrack.AddTransitionToSelectedMedias(transitionName);
                _editingAnalyticsEventTrackerTracker.AddedTransition();

                _transitionManager.SetLastAppliedTransition(transitionName);
            }
        }

        #region Property Bindings

        public TransitionCategory Category { get; }

        private ICommand _AddTransitionToSelectedMediaCommand;
        public ICommand AddTransitionToSelectedMediaCommand
        {
            get
            {
                // Built once, on first read. CanExecute ignores the name argument and only checks
                // the selected media, so every name passes the same test.
                return _AddTransitionToSelectedMediaCommand ??
                       (_AddTransitionToSelectedMediaCommand = new RelayCommand<string>(AddTransitionToSelectedMedia, name => IsValidMediaSelected()));
            }
        }
        #endregion

        #region IFavoriteable
        public IFavoriteItemViewModel FavoriteViewModel { get; }
        #endregion

        #region IDraggable
        public IDragState DragState { get; }
        #endregion

        #region Implementation of IToolPanelAssetControlViewModel
        public string DisplayName { get; private set; }
        public string InternalName { get; }
        #endregion
    }
}
