using System.Windows;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;
using WPFTimeline.ViewModel.TimelineViewModel;
using WPFTimeline.TimelineUI;

namespace WPFTimeline.Playhead {
    /// <summary>
    /// Defines a behavior for the timeline when a context menu is requested and its owner is not the playhead
    /// If thumb context menu, we expect thumbs to come back in view
    /// If not on the thumb context menu, we want to bring the playhead in view and remove any selection
    /// Add behavior to timeline UI
    /// </summary>
    public class CollapsePlayheadSelectionOnContextMenu : Behavior<Timeline> {

        /// <summary>
        /// Resolves the view model on every access, so it follows DataContext changes; a
        /// DataContext that is not a TimelineViewModel yields null.
        /// </summary>
        private TimelineViewModel TimelineVM => AssociatedObject.DataContext as TimelineViewModel;

        /// <summary>
        /// Attaches a handler for context menu opening on the timeline when the associated object is attached
        /// </summary>
        protected override void OnAttached() {
            // handledEventsToo is true so the selection still collapses when a child control has
            // already marked the opening event as handled.
            AssociatedObject.AddHandler(ContextMenuService.ContextMenuOpeningEvent, new ContextMenuEventHandler(OnContextMenuOpened), handledEventsToo: true);
        }

        private void OnContextMenuOpened(object sender, ContextMenuEventArgs e) {
            // Null when no owner is found, and then the selection is left unchanged.
            DependencyObject contextMenuOwner = ContextMenuHelper.GetContextMenuOwner(e.OriginalSource as DependencyObject);
            bool contextMenuOwnerIsSelectionPlayheadRange = (contextMenuOwner is SelectionPlayheadTimelineRange);

            // Covers the selection start, selection end and playhead thumbs, whose menus expect
            // the current selection to stay in place.
            bool contextMenuOwnerNotOnPlayhead = !OwnerIsSelectionPlayhead(contextMenuOwner);

            //as long as the context menu is not owned by other timeline controls
            //attach the selection to the playhead
            if (contextMenuOwner != null && !contextMenuOwnerIsSelectionPlayheadRange
              && contextMenuOwnerNotOnPlayhead && !OwnerIsZoomSlider(contextMenuOwner)) {

                // Only reached for owners other than the selection range, the thumbs and the zoom
                // slider.
                TimelineVM.PlayheadViewModel.AttachSelectionPartsToPlayhead();

            }
        }

        private bool OwnerIsZoomSlider(DependencyObject contextMenuOwner) {
            FrameworkElement contextMenuOwnerFrameworkElt = contextMenuOwner as FrameworkElement;
            if (contextMenuOwnerFrameworkElt == null) {
                return false;
            }

            // Matches by element name, so renaming the slider in XAML makes its context menu
            // collapse the selection.
            return contextMenuOwnerFrameworkElt.Name == NeverTranslateNS.NeverTranslateClass.NeverTranslate("ZoomSlider");
        }

        private bool OwnerIsSelectionPlayhead(DependencyObject contextMenuOwner) {
            FrameworkElement contextMenuOwnerFrameworkElt = contextMenuOwner as FrameworkElement;
            if (contextMenuOwnerFrameworkElt == null) {
                return false;
            }

            return contextMenuOwnerFrameworkElt.Name == NeverTranslateNS.NeverTranslateClass.NeverTranslate("SelectionStartThumb")
              || contextMenuOwnerFrameworkElt.Name == NeverTranslateNS.NeverTranslateClass.NeverTranslate("SelectionEndThumb")
              || contextMenuOwnerFrameworkElt.Name == NeverTranslateNS.NeverTranslateClass.NeverTranslate("PlayheadThumb");

        }
    }
}
