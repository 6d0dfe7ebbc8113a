/*
 * Guards a GridSplitter between two grid rows so that mouse and keyboard resizing cannot push
 * either row below its minimum height. It also collapses or restores the bottom row when
 * IsBottomRowContentAttached changes. The splitter's preview mouse and key events go to a
 * RowResizeBehaviorLogic, and its answer becomes the event's Handled flag. The behavior exposes
 * the two row definitions' heights through IRowResizeBehavior, which the logic reads and writes.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
using WPFCommonControls.ExtensionMethods;

namespace WPFCamtasia.EditorWindow
{
    [ExcludeFromCodeCoverage]
    public class RowResizeBehavior : Behavior<GridSplitter>, IRowResizeBehavior
    {
        public static readonly DependencyProperty TopRowDefinitionProperty = DependencyProperty.Register(
            "TopRowDefinition", typeof(RowDefinition), typeof(RowResizeBehavior), new PropertyMetadata(null));

        public static readonly DependencyProperty BottomRowDefinitionProperty = DependencyProperty.Register(
            "BottomRowDefinition", typeof(RowDefinition), typeof(RowResizeBehavior), new PropertyMetadata(null));

        /// <summary>
        /// Defaults to true, so the bottom row starts shown. The callback runs only when the value
        /// actually changes.
        /// </summary>
        public static readonly DependencyProperty IsBottomRowContentAttachedProperty =
            DependencyProperty.Register(
                "IsBottomRowContentAttached", typeof(bool), typeof(RowResizeBehavior),
                new PropertyMetadata(true, OnIsBottomRowContentAttachedChanged));

        private RowResizeBehaviorLogic _rowResizeBehaviorLogic;

        public RowResizeBehavior()
        {
            // Created at construction, so it already exists if the property-changed callback fires
            // before OnAttached runs.
            _rowResizeBehaviorLogic = new RowResizeBehaviorLogic(this);
        }

        protected override void OnAttached()
        {
            // Preview events arrive before the splitter handles the input, which lets the logic
            // cancel a step by marking it handled.
            AssociatedObject.PreviewMouseDown += OnPreviewMouseDown;
            AssociatedObject.PreviewMouseMove += OnPreviewMouseMove;
            AssociatedObject.PreviewKeyDown += OnPreviewKeyDown;
        }

        private void OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Positions are measured relative to the window, so the splitter's own movement does
            // not shift the measured offset.
            var window = AssociatedObject.FindVisualAncestor<Window>();

            e.Handled =
                _rowResizeBehaviorLogic.ShouldHandlePreviewMouseDown(e.LeftButton, e.GetPosition(window));
        }

        private void OnPreviewMouseMove(object sender, MouseEventArgs e)
        {
            var window = AssociatedObject.FindVisualAncestor<Window>();

            // Marking the preview event handled keeps the move from reaching the splitter's normal
            // mouse-move handling, so the rows keep their last allowed heights.
            e.Handled =
                _rowResizeBehaviorLogic.ShouldHandlePreviewMouseMove(e.LeftButton, e.GetPosition(window));
        }

        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The splitter's KeyboardIncrement is read from the sender; a sender that is not a
            // GridSplitter counts as zero pixels.
            e.Handled = _rowResizeBehaviorLogic.ShouldHandlePreviewKeyDown(sender as GridSplitter, e.Key);
        }

        private void CollapseBottomRow()
        {
            _rowResizeBehaviorLogic.CollapseBottomRow();
        }

        private void RestoreBottomRow()
        {
            _rowResizeBehaviorLogic.RestoreBottomRow();
        }

        /// <summary>
        /// These accessors dereference the row definitions directly, so both must be set before any
        /// splitter input, collapse or restore.
        /// </summary>
        public double TopRowActualHeight => TopRowDefinition.ActualHeight;
        public double TopRowMinHeight => TopRowDefinition.MinHeight;
        public double BottomRowActualHeight => BottomRowDefinition.ActualHeight;
        public double BottomRowMinHeight => BottomRowDefinition.MinHeight;

        public GridLength TopRowHeight
        {
            get => TopRowDefinition.Height;
            set => TopRowDefinition.Height = value;
        }

        public GridLength BottomRowHeight
        {
            get => BottomRowDefinition.Height;
            set => BottomRowDefinition.Height = value;
        }

        public RowDefinition TopRowDefinition
        {
            get => (RowDefinition) GetValue(TopRowDefinitionProperty);
            set => SetValue(TopRowDefinitionProperty, value);
        }

        public RowDefinition BottomRowDefinition
        {
            get => (RowDefinition) GetValue(BottomRowDefinitionProperty);
            set => SetValue(BottomRowDefinitionProperty, value);
        }

        public bool IsBottomRowContentAttached
        {
            get => (bool) GetValue(IsBottomRowContentAttachedProperty);
            set => SetValue(IsBottomRowContentAttachedProperty, value);
        }

        private static void OnIsBottomRowContentAttachedChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var rowResizeBehavior = (RowResizeBehavior) sender;

            // True writes back the height saved by the last collapse; false saves the current
            // height and sets the row to zero.
            if ((bool) e.NewValue)
            {
                rowResizeBehavior.RestoreBottomRow();
            }
            else
            {
                rowResizeBehavior.CollapseBottomRow();
            }
        }
    }
}
