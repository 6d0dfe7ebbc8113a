/*
 * Runs a live preview from a ComboBox: while the drop-down is open, hovering an item passes that
 * item's data context through LivePreviewItem to an ILivePreviewable data context. Hover is
 * detected by attaching a PropertyChangeNotifier to the IsHighlighted property of each generated
 * ComboBoxItem once the item container generator reports that its containers exist. Turning
 * preview on or off also begins or ends command combining on the data context's combiner. Opening
 * the drop-down records the current selection. Closing it turns preview off, syncs live properties
 * and sets LivePreviewItem to the final selection.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Microsoft.Xaml.Behaviors;
using WPFCommonFiles.Interfaces;

namespace WPFCommonFiles.AttachedBehaviors
{
    public class ComboBoxLivePreviewBehavior : Behavior<ComboBox>
    {
        /// <summary>
        /// The notifiers are kept so that OnDetaching can unsubscribe each one.
        /// </summary>
        private List<PropertyChangeNotifier> _itemHighlightedPropertyNotifiers;
        /// <summary>
        /// This is recomputed on every selection change against the item recorded when the
        /// drop-down opened, and it decides the argument passed to EndCommandCombining.
        /// </summary>
        private bool _isSelectionChanged;
        /// <summary>
        /// This is the selection at the moment the drop-down opened; it is used for the change
        /// check and as the value to revert to.
        /// </summary>
        private object _previouslySelectedItem;
        /// <summary>
        /// This mirrors what was last pushed to ILivePreviewable.IsLivePreviewActive and gates
        /// whether changes to LivePreviewItem run a preview.
        /// </summary>
        private bool _isLivePreviewActive;

        /// <summary>
        /// The default is a fresh object instead of null, so the first assignment, even of null,
        /// differs from the default and raises the change callback.
        /// </summary>
        public static readonly DependencyProperty LivePreviewItemProperty = DependencyProperty.Register(
            "LivePreviewItem", typeof(object), typeof(ComboBoxLivePreviewBehavior),
            new FrameworkPropertyMetadata(new object(), OnLivePreviewItemChanged));

        public object LivePreviewItem
        {
            get => GetValue(LivePreviewItemProperty);
            set => SetValue(LivePreviewItemProperty, value);
        }

        private static void OnLivePreviewItemChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            ((ComboBoxLivePreviewBehavior)d).OnLivePreviewItemChanged(e.NewValue);
        }

        /// <summary>
        /// When this is set, only a selected item whose exact runtime type equals it may stay
        /// selected. When it is null, every item is allowed.
        /// </summary>
        public static readonly DependencyProperty PreviewableTypeProperty = DependencyProperty.Register(
            "PreviewableType", typeof(Type), typeof(ComboBoxLivePreviewBehavior),
            new FrameworkPropertyMetadata(null));

        public Type PreviewableType
        {
            get => (Type)GetValue(PreviewableTypeProperty);
            set => SetValue(PreviewableTypeProperty, value);
        }

        protected override void OnAttached()
        {
            AssociatedObject.DropDownClosed += OnDropDownClosed;
            AssociatedObject.DropDownOpened += OnDropDownOpened;
            AssociatedObject.SelectionChanged += OnSelectionChanged;
            AssociatedObject.ItemContainerGenerator.StatusChanged += StatusChanged;
            _itemHighlightedPropertyNotifiers = new List<PropertyChangeNotifier>();
        }

        protected override void OnDetaching()
        {
            AssociatedObject.DropDownClosed -= OnDropDownClosed;
            AssociatedObject.DropDownOpened -= OnDropDownOpened;
            AssociatedObject.SelectionChanged -= OnSelectionChanged;
            AssociatedObject.ItemContainerGenerator.StatusChanged -= StatusChanged;

            if (_itemHighlightedPropertyNotifiers != null)
            {
                foreach (var itemHighlightChanged in _itemHighlightedPropertyNotifiers)
                {
                    itemHighlightChanged.ValueChanged -= OnItemHighlighted;
                }
                _itemHighlightedPropertyNotifiers.Clear();
            }
        }

        private void OnDropDownClosed(object sender, EventArgs e)
        {
            if (!AssociatedObject.IsDropDownOpen)
            {
                // When the dropdown is closed and not shown, make sure we've turned off
                // live preview. Then, sync the live properties if we need to.
                SetIsLivePreviewActive(false);
                // Preview is already off at this point, so the final LivePreviewItem assignment
                // below only updates the property and does not call RunLivePreview.
                SyncLiveProperties();

                // we'll only get to this code when we're done.
                LivePreviewItem = AssociatedObject.SelectedItem;
            }
        }

        private void OnDropDownOpened(object sender, EventArgs e)
        {
            // Resets the state for each opening, so the comparison on close covers only this open
            // session.
            _isSelectionChanged = false;
            _previouslySelectedItem = AssociatedObject.SelectedItem;
        }

        private void StatusChanged(object sender, EventArgs e)
        {
            var notifier = sender as ItemContainerGenerator;
            if (notifier is null)
            {
                return;
            }

            // Containers can only be fetched once generation has finished. ContainerFromIndex
            // gives null for an item with no container, and such items are skipped.
            if (notifier.Status == GeneratorStatus.ContainersGenerated)
            {
                for (int index = 0; index < notifier.Items.Count; index++)
                {
                    var container = notifier.ContainerFromIndex(index);
                    if (container is not null)
                    {
                        // A notifier on IsHighlighted is how hovering over an item is observed.
                        var highlightedNotifier = new PropertyChangeNotifier(container, ComboBoxItem.IsHighlightedProperty);
                        highlightedNotifier.ValueChanged += OnItemHighlighted;
                        _itemHighlightedPropertyNotifiers.Add(highlightedNotifier);
                    }
                }
            }
        }

        private void OnSelectionChanged(object sender,
            SelectionChangedEventArgs e)
        {
            // The type check runs first, so that the change flag and the preview item below use
            // the selection after any revert.
            EvaluateSelectedItem();
            // This is reference inequality: picking the same object that was selected at opening
            // counts as no change.
            _isSelectionChanged = AssociatedObject.SelectedItem != _previouslySelectedItem;
            LivePreviewItem = AssociatedObject.SelectedItem;
        }

        private void EvaluateSelectedItem()
        {
            if (PreviewableType == null || AssociatedObject.SelectedItem == null)
            {
                return;
            }

            // The test is for an exact type match, so instances of a derived type are reverted
            // too.
            if (AssociatedObject.SelectedItem.GetType() == PreviewableType)
            {
                return;
            }

            AssociatedObject.SelectedItem = _previouslySelectedItem;
        }

        private void OnItemHighlighted(object sender, EventArgs e)
        {
            // Any change of highlight turns preview on, including an item losing its highlight.
            SetIsLivePreviewActive(true);

            var comboBoxItem = (sender as PropertyChangeNotifier)?.PropertySource as ComboBoxItem;
            // Only the item that became highlighted supplies the preview; the notifier for the
            // item that lost its highlight also fires, and it is ignored here.
            if (comboBoxItem is not null && comboBoxItem.IsHighlighted)
            {
                LivePreviewItem = comboBoxItem.DataContext;
            }
        }

        private void SetIsLivePreviewActive(bool isLivePreviewActive)
        {
            // Returning when nothing changes keeps Begin and End combining to one call per
            // transition.
            if (_isLivePreviewActive == isLivePreviewActive)
            {
                return;
            }

            _isLivePreviewActive = isLivePreviewActive;

            if (AssociatedObject.DataContext is ILivePreviewable livePreviewable)
            {
                livePreviewable.IsLivePreviewActive = _isLivePreviewActive;
            }

            HandleCommandCombining();
        }

        private void HandleCommandCombining()
        {
            if (AssociatedObject.DataContext is IControlCommandCombinerProvider provider)
            {
                if (_isLivePreviewActive)
                {
                    provider.ControlCommandCombiner.BeginCommandCombining();
                }
                else
                {
                    // For example, if the user hovers several items and closes without choosing,
                    // _isSelectionChanged is false and EndCommandCombining receives true.
                    provider.ControlCommandCombiner.EndCommandCombining(!_isSelectionChanged);
                }
            }
        }

        private void SyncLiveProperties()
        {
            if (AssociatedObject.DataContext is ILivePreviewable livePreviewable)
            {
                livePreviewable.SyncLiveProperties();
            }
        }

        private void OnLivePreviewItemChanged(object livePreviewItem)
        {
            // Assignments made while preview is off only store the value, without calling
            // RunLivePreview.
            if (!_isLivePreviewActive)
            {
                return;
            }

            if (AssociatedObject.DataContext is ILivePreviewable livePreviewable)
            {
                livePreviewable.RunLivePreview(livePreviewItem);
            }
        }
    }
}
