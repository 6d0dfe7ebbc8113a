/*
 * Lets a timeline element accept transitions dragged from the transitions panel. The behavior
 * listens to the element's drag events and keeps only transition drags from a valid source whose
 * target accepts a drop. It forwards those to TransitionDropBehaviorLogic, which drives the ghost
 * preview and adds the transition. A new logic object is built on each DragEnter from the
 * element's DataContext and the three bound properties, and later DragOver, DragLeave and Drop
 * calls use the one from the latest enter. The insert position comes from the pointer's horizontal
 * fraction of the element's width.
 */
using InteropDependencies.Media;
using InteropDependencies.Transitions;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using Microsoft.Xaml.Behaviors;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.Transitions;
using WPFTimeline.Transitions;

namespace WPFTimeline.Media
{
    [ExcludeFromCodeCoverage]
    public class TransitionDropBehavior : Behavior<FrameworkElement>
    {
        public static readonly DependencyProperty LastUsedTransitionProviderProperty = DependencyProperty.Register("LastUsedTransitionProvider", typeof(LastUsedTransitionProvider), typeof(TransitionDropBehavior), new PropertyMetadata(null));
        /// <summary>
        /// The property is registered as "GhostTransitionManager", the same name as the CLR
        /// property below, so bindings use that name.
        /// </summary>
        public static readonly DependencyProperty GhostLastUsedTransitionProviderProperty = DependencyProperty.Register("GhostTransitionManager", typeof(IGhostTransitionManager), typeof(TransitionDropBehavior), new PropertyMetadata(null));
        public static readonly DependencyProperty EditingAnalyticsEventTrackerProperty = DependencyProperty.Register("EditingAnalyticsEventTracker", typeof(IEditingAnalyticsEventTracker), typeof(TransitionDropBehavior), new PropertyMetadata(null));

        private TransitionDropBehaviorLogic _transitionDropBehaviorLogic;

        public LastUsedTransitionProvider LastUsedTransitionProvider
        {
            get { return (LastUsedTransitionProvider)GetValue(LastUsedTransitionProviderProperty); }
            set { SetValue(LastUsedTransitionProviderProperty, value); }
        }

        public IGhostTransitionManager GhostTransitionManager
        {
            get { return (IGhostTransitionManager)GetValue(GhostLastUsedTransitionProviderProperty); }
            set { SetValue(GhostLastUsedTransitionProviderProperty, value); }
        }

        public IEditingAnalyticsEventTracker EditingAnalyticsEventTracker
        {
            get { return (IEditingAnalyticsEventTracker)GetValue(EditingAnalyticsEventTrackerProperty); }
            set { SetValue(EditingAnalyticsEventTrackerProperty, value); }
        }

        protected override void OnAttached()
        {
            AssociatedObject.DragLeave += DragLeave;
            AssociatedObject.DragEnter += DragEnter;
            AssociatedObject.Drop += Drop;
            AssociatedObject.DragOver += DragOver;
        }

        private bool CanHandleEventArgs(DragEventData dragEventData)
        {
            // A drag counts only when it carries a transition name and comes from an accepted
            // source. Only then is the target asked whether it takes a drop now.
            if (!string.IsNullOrEmpty(dragEventData.DraggingDataInfo.TransitionInternalName) && _transitionDropBehaviorLogic.IsValidDragSource(dragEventData.DraggingDataInfo.DragSource))
            {
                return _transitionDropBehaviorLogic.CanHandleEvents();
            }

            return false;
        }

        protected virtual void DragEnter(object sender, DragEventArgs e)
        {
            // Rebuilt on every enter, so it picks up the current DataContext and bound services.
            // The constructor throws ArgumentNullException if the DataContext is not an
            // ITransitionDropTarget or any bound property is null.
            _transitionDropBehaviorLogic = new TransitionDropBehaviorLogic(AssociatedObject.DataContext as ITransitionDropTarget, GhostTransitionManager,
                                                                           LastUsedTransitionProvider, EditingAnalyticsEventTracker);

            DragEventData dragEventData = GetDragEventData(e);

            if (dragEventData == null)
            {
                return;
            }

            if (!CanHandleEventArgs(dragEventData))
            {
                return;
            }

            _transitionDropBehaviorLogic.DragEnter(dragEventData);
            // The effect stays as DragEventData was created unless the logic changed it to None.
            e.Effects = dragEventData.DragDropAction;
        }

        private DragEventData GetDragEventData(DragEventArgs e)
        {
            // The position is relative to the element, so the logic can compare its X with
            // ActualWidth.
            DragEventData dragEventData = DragEventData.CreateDragEventData(e, AssociatedObject.GetRelativeMousePosition());

            // Both a failed creation and missing dragging info give null, and each handler then
            // returns without touching the event.
            if (dragEventData?.DraggingDataInfo == null)
            {
                return null;
            }

            return dragEventData;
        }

        protected virtual void DragOver(object sender, DragEventArgs e)
        {
            DragEventData dragEventData = GetDragEventData(e);

            if (dragEventData == null)
            {
                return;
            }
            if (!CanHandleEventArgs(dragEventData))
            {
                return;
            }

            // The width lets the logic turn the pointer X into a fraction along the element.
            _transitionDropBehaviorLogic.DragOver(dragEventData, AssociatedObject.ActualWidth);
            e.Effects = dragEventData.DragDropAction;
            // Handled is true once the logic has moved the ghost, which stops the event routing
            // further.
            e.Handled = dragEventData.Handled;
        }

        protected virtual void DragLeave(object sender, DragEventArgs e)
        {
            DragEventData dragEventData = GetDragEventData(e);

            if (dragEventData == null)
            {
                return;
            }

            if (!CanHandleEventArgs(dragEventData))
            {
                return;
            }

            // Ends the ghost preview started in DragEnter when the pointer leaves with a valid
            // transition drag.
            _transitionDropBehaviorLogic.DragLeave();
        }


        protected virtual void Drop(object sender, DragEventArgs e)
        {
            DragEventData dragEventData = GetDragEventData(e);

            if (dragEventData == null)
            {
                return;
            }

            if (!CanHandleEventArgs(dragEventData))
            {
                return;
            }

            // No Effects are set on drop. Only Handled is copied back after the logic adds the
            // transition.
            _transitionDropBehaviorLogic.Drop(dragEventData, AssociatedObject.ActualWidth);
            e.Handled = dragEventData.Handled;
        }
    }

    /// <summary>
    /// Holds the drop decisions on plain DragEventData, apart from the WPF event wiring. All four
    /// collaborators are required.
    /// </summary>
    public class TransitionDropBehaviorLogic
    {
        private readonly ITransitionDropTarget _transitionDropTarget;
        private readonly IGhostTransitionManager _ghostTransitionManager;
        private readonly LastUsedTransitionProvider _lastUsedTransitionProvider;
        private readonly IEditingAnalyticsEventTracker _editingAnalyticsEventTrackerTracker;

        public TransitionDropBehaviorLogic(ITransitionDropTarget transitionDropTarget,
                                           IGhostTransitionManager ghostTransitionManager,
                                           LastUsedTransitionProvider lastUsedTransitionProvider,
                                           IEditingAnalyticsEventTracker editingAnalyticsEventTrackerTracker)
        {
            _transitionDropTarget = transitionDropTarget ?? throw new ArgumentNullException(nameof(transitionDropTarget));
            _ghostTransitionManager = ghostTransitionManager ?? throw new ArgumentNullException(nameof(ghostTransitionManager));
            _lastUsedTransitionProvider = lastUsedTransitionProvider ?? throw new ArgumentNullException(nameof(lastUsedTransitionProvider));
            _editingAnalyticsEventTrackerTracker = editingAnalyticsEventTrackerTracker ?? throw new ArgumentNullException(nameof(editingAnalyticsEventTrackerTracker));
        }

        public bool IsValidDragSource(DragSource dragSource)
        {
            // Only drags that start in the transitions panel are accepted.
            return dragSource == DragSource.DragSource_TransitionsPanel;
        }

        public bool CanHandleEvents()
        {
            return _transitionDropTarget.CanAcceptTransitionDrop();
        }

        public void DragEnter(DragEventData dragEventData)
        {
            if (!CanHandleEvents())
            {
                // Refusing sets the action to None, which the behavior then copies to the event's
                // Effects.
                dragEventData.DragDropAction = DragDropEffects.None;
                return;
            }

            // Starts the ghost for the named transition. DragOver moves it, and DragLeave or Drop
            // ends it.
            _ghostTransitionManager.StartTransitionDragToTimeline(dragEventData.DraggingDataInfo.TransitionInternalName);
        }

        public void DragOver(DragEventData dragEventData, double mediaWidth)
        {
            if (!CanHandleEvents())
            {
                return;
            }

            // The ghost is placed on the target's TransitionParent at the position computed from
            // the pointer.
            _ghostTransitionManager.UpdateTransitionDragToTimeline(_transitionDropTarget.TransitionParent, GetInsertPositionForTransition(dragEventData.RelativeMousePosition.X, mediaWidth));

            dragEventData.Handled = true;
        }

        public void DragLeave()
        {
            if (!CanHandleEvents())
            {
                return;
            }

            _ghostTransitionManager.EndTransitionDragToTimeline();
        }

        public void Drop(DragEventData dragEventData, double mediaWidth)
        {
            // The target is not checked again here, because the behavior calls Drop only after
            // CanHandleEventArgs passes. The ghost is ended before the real transition is added.
            _ghostTransitionManager.EndTransitionDragToTimeline();

            string transitionInternalName = dragEventData.DraggingDataInfo.TransitionInternalName;

            // Records the dropped name as the last used transition before the target adds it.
            _lastUsedTransitionProvider.LastUsedTransition = transitionInternalName;

            TransitionPosition targetPosition = GetInsertPositionForTransition(dragEventData.RelativeMousePosition.X, mediaWidth);

            _transitionDropTarget.AddTransition(transitionInternalName, targetPosition);

            // Analytics are recorded after the target's AddTransition call returns.
            _editingAnalyticsEventTrackerTracker.AddedTransition();

            dragEventData.Handled = true;
        }

        private TransitionPosition GetInsertPositionForTransition(double relativeHorizontalMousePosition, double width)
        {
            double distanceFromLeft = relativeHorizontalMousePosition;
            double distanceFromRight = width - relativeHorizontalMousePosition;

            // The ratio is distanceFromLeft divided by the width. For example, X 30 on width 200
            // gives 0.15, which is Before. X 170 gives 0.85, which is After, and X 100 gives 0.5,
            // which is OnTop.
            double positionRatio = distanceFromLeft / (distanceFromRight + distanceFromLeft);

            if (positionRatio > 0 && positionRatio <= 0.2)
            {
                return TransitionPosition.Before;
            }

            if (positionRatio > 0.8 && positionRatio <= 1)
            {
                return TransitionPosition.After;
            }

            // OnTop is also returned for X exactly 0, for a pointer outside the element, and for a
            // zero width, where the ratio is NaN or infinite.
            return TransitionPosition.OnTop;
        }
    }
}
