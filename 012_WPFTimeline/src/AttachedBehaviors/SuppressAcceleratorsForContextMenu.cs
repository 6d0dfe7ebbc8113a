using WPFCommonFiles.Helpers;
using WPFTimeline.Playhead;
using WPFTimeline.ViewModel.TimelineViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace WPFTimeline.AttachedBehaviors
{
    /// <summary>
    /// Automatically disables timeline accelerators for a context menu when it is opened 
    /// and re-enables them when it is closed.
    /// </summary>
    public class SuppressAcceleratorsForContextMenu : Behavior<FrameworkElement>
    {
        FrameworkElement _attachedElement;
        FrameworkElement _currentContextMenuSource; // In the event of multiple context menus open, keep track of the correct ContextMenu source
        string _timeStamp; // If the contextmenu event happens on the same source element, we need to guarantee different individual instances by time stamps

        protected override void OnAttached()
        {
            _attachedElement = AssociatedObject;

            // Registered with handledEventsToo set to true, so an opening already handled by a
            // child element still suppresses the accelerators.
            _attachedElement.AddHandler(FrameworkElement.ContextMenuOpeningEvent,
                                        new ContextMenuEventHandler(OnContextMenuOpened),
                                        true);

            _attachedElement.AddHandler(FrameworkElement.ContextMenuClosingEvent,
                                        new ContextMenuEventHandler(OnContextMenuClosed),
                                        true);
        }

        private void AttachToContextMenuSource()
        {
            if (_currentContextMenuSource != null)
            {
                _currentContextMenuSource.AddHandler(FrameworkElement.UnloadedEvent,
                                                           new RoutedEventHandler(OnContextMenuHostDeleted),
                                                           true);
            }
        }

        private void DetachFromContextMenuSource(FrameworkElement contextMenuSource)
        {
            if (contextMenuSource != null)
            {
                contextMenuSource.RemoveHandler(FrameworkElement.UnloadedEvent, new RoutedEventHandler(OnContextMenuHostDeleted));
            }
        }

        private TimelineViewModel TimelineVM
        {
            get
            {
                return (TimelineViewModel)_attachedElement.DataContext;
            }
        }

        private string GetSourceStringIdentifier(FrameworkElement source)
        {
            string id = source.ToString();
            // The key is the first word of ToString with colons removed, plus the millisecond
            // stamp taken at opening. An empty ToString gives an empty key, without the stamp.
            return (string.IsNullOrEmpty(id)) ? "" : (id.Split(' ')[0].Replace(":", "") + _timeStamp);
        }

        private void OnContextMenuOpened(object sender, ContextMenuEventArgs e)
        {
            if (TimelineVM == null)
            {
                return;
            }

            DependencyObject contextMenuOwner = ContextMenuHelper.GetContextMenuOwner(e.OriginalSource as DependencyObject);
            if (contextMenuOwner == null)
            {
                return;
            }

            // Only the millisecond part of the clock (0 to 999) is used. Two openings on the same
            // element can therefore get the same stamp.
            _timeStamp = DateTime.Now.Millisecond.ToString();

            // In the rare case that more than one context menu is opened at a time, keep track
            // of each one individually so that the accelerators are not suppressed/resumed incorrectly.
            if (_currentContextMenuSource != null)
            {
                // Only one source is tracked at a time. The earlier source loses its Unloaded
                // handler before the new one replaces it, so its unload no longer resumes
                // anything.
                DetachFromContextMenuSource(_currentContextMenuSource);
            }
            // An owner that is not a FrameworkElement leaves this null, so nothing is attached or
            // suppressed for that menu.
            _currentContextMenuSource = contextMenuOwner as FrameworkElement;

            AttachToContextMenuSource();

            if (_currentContextMenuSource != null)
            {
                // Resume must be called later with this same key. The key depends on _timeStamp,
                // so _timeStamp must not change between suppress and resume.
                TimelineVM.SuppressAcceleratorTable(GetSourceStringIdentifier(_currentContextMenuSource));
            }
        }

        private void OnContextMenuClosed(object sender, ContextMenuEventArgs e)
        {
            FrameworkElement closedContextMenuOwner = ContextMenuHelper.GetContextMenuOwner(e.OriginalSource as DependencyObject) as FrameworkElement;

            if (TimelineVM != null && _currentContextMenuSource != null)
            {
                bool needToResume = false;

                // Resume when the closing menu belongs to the tracked source. If no owner is
                // found, fall back to comparing keys built from the raw event source.
                if (_currentContextMenuSource.Equals(closedContextMenuOwner))
                {
                    needToResume = true;
                }
                else if (closedContextMenuOwner == null && GetSourceStringIdentifier(e.OriginalSource as FrameworkElement) == GetSourceStringIdentifier(_currentContextMenuSource))
                {
                    needToResume = true;
                }

                if (needToResume)
                {
                    TimelineVM.ResumeAcceleratorTable(GetSourceStringIdentifier(_currentContextMenuSource));
                }
            }

            // Runs even when nothing was resumed. A null owner is ignored by
            // DetachFromContextMenuSource.
            DetachFromContextMenuSource(closedContextMenuOwner);
        }

        // Handles the situation when the AssociatedObject is still in the visual tree, but the
        // ContextMenuCloseing/Closed events do not fire. (DataGrid rows/cells have this behavior
        // when a context menu is opened and a row/cell is unloaded)
        private void OnContextMenuHostDeleted(object sender, RoutedEventArgs e)
        {
            FrameworkElement contextMenuOwner = ContextMenuHelper.GetContextMenuOwner(e.OriginalSource as DependencyObject) as FrameworkElement;
            // Uses the same matching rule as OnContextMenuClosed, but compares references with ==
            // rather than Equals.
            if (TimelineVM != null && _currentContextMenuSource != null && ((_currentContextMenuSource == contextMenuOwner)
                                    || (contextMenuOwner == null && GetSourceStringIdentifier(e.OriginalSource as FrameworkElement) == GetSourceStringIdentifier(_currentContextMenuSource))))
            {
                TimelineVM.ResumeAcceleratorTable(GetSourceStringIdentifier(_currentContextMenuSource));
            }

            DetachFromContextMenuSource(contextMenuOwner);
            // Tracking is cleared after every Unloaded, matched or not, so a later close on this
            // behavior resumes nothing.
            _currentContextMenuSource = null;
        }
    }
}
