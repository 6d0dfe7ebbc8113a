/*
 * Watches for context menus opening anywhere inside the attached Timeline. Unless the menu belongs
 * to the SelectionPlayheadTimelineRange or to an element named as a selection or playhead thumb,
 * it calls AttachSelectionPartsToPlayhead on the timeline's view model.
 */
namespace WPFTimeline.AttachedBehaviors
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Interactivity;
    using NeverTranslateNS;
    using WPFCommonFiles.Helpers;
    using WPFTimeline.TimelineUI;
    using WPFTimeline.ViewModel.TimelineViewModel;

    /// <summary>
    /// Attached Behavior to be used when Playhead Selection Overlap UI is Present but
    /// You should not be able to make a selection
    /// </summary>
    public class CollapsePlayheadSelectionOnContextMenu : Behavior<Timeline>
    {
        /// <summary>
        /// Reads the DataContext afresh on every access, so it follows DataContext changes; the as
        /// cast yields null for any other DataContext type.
        /// </summary>
        private TimelineViewModel TimelineVM
        {
            get
            {
                return AssociatedObject.DataContext as TimelineViewModel;
            }
        }

        protected override void OnAttached()
        {
            // Passing true also delivers events already marked handled, so this handler still runs
            // when a child handles ContextMenuOpening first.
            AssociatedObject.AddHandler(FrameworkElement.ContextMenuOpeningEvent, new ContextMenuEventHandler(OnContextMenuOpened), true);
        }

        private void OnContextMenuOpened(object sender, ContextMenuEventArgs e)
        {
            DependencyObject menuOwner = ContextMenuHelper.GetContextMenuOwner(e.OriginalSource as DependencyObject);
            bool ownerIsPlayheadSelection = menuOwner is SelectionPlayheadTimelineRange;
            bool ownerIsPlayheadOverlap = OwnerIsSelectionPlayhead(menuOwner);

            // A null owner skips the view-model call entirely.
            if (menuOwner != null && !ownerIsPlayheadSelection && !ownerIsPlayheadOverlap)
            {
                TimelineVM.AttachSelectionPartsToPlayhead();
            }
        }

        /// <summary>
        /// Matches by element Name, so these strings must stay in step with the names given to the
        /// thumbs; anything that is not a FrameworkElement returns false.
        /// </summary>
        private bool OwnerIsSelectionPlayhead(DependencyObject contextMenuOwner)
        {
            var owner = contextMenuOwner as FrameworkElement;

            if (owner == null) return false;

            return owner.Name == NeverTranslateClass.NeverTranslate("SelectionStartThumb") ||
                   owner.Name == NeverTranslateClass.NeverTranslate("SelectionEndThumb") ||
                   owner.Name == NeverTranslateClass.NeverTranslate("PlayheadThumb");
        }
    }
}
