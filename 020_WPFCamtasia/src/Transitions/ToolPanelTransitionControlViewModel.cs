/*
 * Presents one transition in the tool panel and applies it through the editor's current track
 * gate. The track gate is fetched afresh for both the can-execute test and the apply. After a
 * successful apply the item records analytics and tells its parent TransitionsToolViewModel the
 * name, which keeps the last applied transition. With no track, the command does nothing.
 */
using System;
using System.Windows.Input;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.Favorites;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Transitions.Data;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace WPFCamtasia.Transitions
{
    /// <summary>
    /// Tool panel item for one transition (built-in or add-on); its command applies the transition to the
    /// selected media through the track gate.
    /// </summary>
    public class ToolPanelTransitionControlViewModel : ViewModelBase, IToolPanelTransitionControlViewModel
    {
        /// <summary>
        /// Needed so an apply can update the parent's last applied transition.
        /// </summary>
        private readonly TransitionsToolViewModel _parent;
        private readonly IEditorInterop _editorInterop;
        private readonly IEditingAnalyticsEventTracker _editingAnalyticsEventTracker;
        private ICommand _addTransitionToSelectedMediaCommand;

        public ToolPanelTransitionControlViewModel(TransitionsToolViewModel parent, IEditorInterop editorInterop, Transition transition, IFavoriteItemViewModel favoriteItemViewModel, IEditingAnalyticsEventTracker editingAnalyticsEventTracker)
        {
            _parent = parent ?? throw new ArgumentNullException(nameof(parent));
            _editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
            _editingAnalyticsEventTracker = editingAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(editingAnalyticsEventTracker));
            InternalName = transition.Name;
            DisplayName = transition.DisplayName;
            Category = transition.Category;
            // Stored without a null check.
            FavoriteViewModel = favoriteItemViewModel;
        }

        public string InternalName { get; }
        public string DisplayName { get; }
        public TransitionCategory Category { get; }
        public IFavoriteItemViewModel FavoriteViewModel { get; }

        /// <summary>
        /// Created once; the command parameter is ignored for CanExecute, which depends only on the
        /// current track's selection.
        /// </summary>
        public ICommand AddTransitionToSelectedMediaCommand =>
            _addTransitionToSelectedMediaCommand ??= new RelayCommand<string>(AddTransitionToSelectedMedia, _ => IsValidMediaSelected());

        private bool IsValidMediaSelected()
        {
            // Fetched on every query rather than cached, so the answer follows whichever track is
            // active now.
            ITrack activeTrack = _editorInterop.GetTrackGate();
            return activeTrack != null && activeTrack.IsValidMediaForTransitionSelected();
        }

        private void AddTransitionToSelectedMedia(string transitionName)
        {
            ITrack activeTrack = _editorInterop.GetTrackGate();
            if (activeTrack != null)
            {
                // A null parameter applies this item's own transition; a non-null one applies the
                // named transition instead, and that name is what gets recorded.
                transitionName ??= InternalName;
                activeTrack.AddTransitionToSelectedMedias(transitionName);
                // Analytics and the last applied name are updated only after the track call
                // returns without throwing.
                _editingAnalyticsEventTracker.AddedTransition();
                _parent.SetLastAppliedTransition(transitionName);
            }
        }
    }
}
