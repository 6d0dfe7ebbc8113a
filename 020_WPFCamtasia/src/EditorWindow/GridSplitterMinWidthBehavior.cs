/*
 * Attaches to a GridSplitter and passes its mouse-down, mouse-move and left/right arrow key events
 * to a GridSplitterMinLengthBehaviorLogic set up for columns. It marks each event handled whenever
 * that logic says so. The logic reads the neighboring column sizes back through this behavior's
 * interface properties, which map previous and next to the bound LeftColumnDefinition and
 * RightColumnDefinition. Mouse positions are measured relative to the splitter's ancestor Window.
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
    public class GridSplitterMinWidthBehavior : Behavior<GridSplitter>, IGridSplitterMinLengthBehavior
    {
        private readonly GridSplitterMinLengthBehaviorLogic _gridSplitterMinLengthBehaviorLogic;

        public GridSplitterMinWidthBehavior()
        {
            // The logic reads neighbor lengths from this behavior, so both column properties must
            // be bound before the splitter is used; a null column makes the length properties
            // throw a NullReferenceException.
            _gridSplitterMinLengthBehaviorLogic = new GridSplitterMinLengthBehaviorLogic(this, GridSplitterMinLengthBehaviorLogic.GridDefinitionType.Columns);
        }

        protected override void OnAttached()
        {
            // Preview events reach this behavior before the splitter's own bubbling handlers, so
            // setting Handled here can keep a drag or key resize from reaching the splitter.
            AssociatedObject.PreviewMouseDown += OnPreviewMouseDown;
            AssociatedObject.PreviewMouseMove += OnPreviewMouseMove;
            AssociatedObject.PreviewKeyDown += OnPreviewKeyDown;
        }

        private void OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Positions are taken relative to the enclosing window, so they stay comparable
            // between the mouse-down and later moves even as the splitter itself shifts.
            var window = AssociatedObject.FindVisualAncestor<Window>();
            e.Handled = _gridSplitterMinLengthBehaviorLogic.ShouldHandlePreviewMouseDown(e.LeftButton, e.GetPosition(window));
        }

        private void OnPreviewMouseMove(object sender, MouseEventArgs e)
        {
            var window = AssociatedObject.FindVisualAncestor<Window>();
            e.Handled = _gridSplitterMinLengthBehaviorLogic.ShouldHandlePreviewMouseMove(e.LeftButton, e.GetPosition(window));
        }

        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            GridSplitterMinLengthBehaviorLogic.ResizeDirection direction;
            // Left maps to the previous neighbor and Right to the next one; every other key
            // returns early and is left unhandled.
            if (e.Key == Key.Left)
            {
                direction = GridSplitterMinLengthBehaviorLogic.ResizeDirection.Previous;
            }
            else if (e.Key == Key.Right)
            {
                direction = GridSplitterMinLengthBehaviorLogic.ResizeDirection.Next;
            }
            else
            {
                return;
            }

            // The sender is the splitter the handler was attached to, so the cast yields null only
            // if something else raises the event.
            e.Handled = _gridSplitterMinLengthBehaviorLogic.ShouldHandlePreviewKeyDown(sender as GridSplitter, direction);
        }

        public ColumnDefinition LeftColumnDefinition
        {
            get => (ColumnDefinition) GetValue(LeftColumnDefinitionProperty);
            set => SetValue(LeftColumnDefinitionProperty, value);
        }

        public ColumnDefinition RightColumnDefinition
        {
            get => (ColumnDefinition) GetValue(RightColumnDefinitionProperty);
            set => SetValue(RightColumnDefinitionProperty, value);
        }

        public static readonly DependencyProperty LeftColumnDefinitionProperty =
            DependencyProperty.Register("LeftColumnDefinition", typeof(ColumnDefinition), typeof(GridSplitterMinWidthBehavior), new PropertyMetadata(null));

        public static readonly DependencyProperty RightColumnDefinitionProperty =
            DependencyProperty.Register("RightColumnDefinition", typeof(ColumnDefinition), typeof(GridSplitterMinWidthBehavior), new PropertyMetadata(null));

        /// <summary>
        /// Previous maps to the left column and next to the right one, exposing each column's
        /// actual and minimum width.
        /// </summary>
        public double PreviousNeighborActualLength => LeftColumnDefinition.ActualWidth;
        public double PreviousNeighborMinLength => LeftColumnDefinition.MinWidth;
        public double NextNeighborActualLength => RightColumnDefinition.ActualWidth;
        public double NextNeighborMinLength => RightColumnDefinition.MinWidth;
    }
}
