using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interactivity;
using WPFTimeline.ViewModel;

namespace WPFTimeline.AttachedBehaviors
{
    /// <summary>
    /// Attached behavior that gives GroupViewModels the ability to expand and collapse (show and hide the contained tracks).
    /// </summary>
    class DoubleClickToggleGroupExpandedBehavior : Behavior<Thumb>
    {
        /// <summary>
        /// Subscribes only; there is no OnDetaching, so the handler stays on the Thumb for as long
        /// as the Thumb lives.
        /// </summary>
        protected override void OnAttached()
        {
            AssociatedObject.MouseDoubleClick += OnMouseDoubleClick;
        }

        /// <summary>
        /// Read on each use, so a DataContext that is not a GroupViewModel makes a double-click do
        /// nothing.
        /// </summary>
        private GroupViewModel GroupVM => AssociatedObject.DataContext as GroupViewModel;

        private void OnMouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Checks for null because a Thumb without a group DataContext can still be
            // double-clicked.
            if (GroupVM != null)
            {
                GroupVM.ToggleGroupExpanded();
            }
        }
    }
}
