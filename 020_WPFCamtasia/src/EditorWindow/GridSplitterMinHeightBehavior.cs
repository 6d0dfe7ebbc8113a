/*
 * Keeps a GridSplitter between two rows from dragging or stepping either row below its MinHeight.
 * Preview mouse and key events go to a GridSplitterMinLengthBehaviorLogic set up for rows, and
 * each handler copies the logic's answer into e.Handled, which keeps the event from the splitter.
 * The logic reads the rows' actual and minimum heights back through the four length properties.
 * TopRowDefinition and BottomRowDefinition must therefore be set before the first mouse press or
 * arrow key.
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
    public class GridSplitterMinHeightBehavior : Behavior<GridSplitter>, IGridSplitterMinLengthBehavior
    {
        public static readonly DependencyProperty TopRowDefinitionProperty =
            DependencyProperty.Register(
                "TopRowDefinition",
                typeof(RowDefinition),
                typeof(GridSplitterMinHeightBehavior),
                new PropertyMetadata(null));

        public static readonly DependencyProperty BottomRowDefinitionProperty =
            DependencyProperty.Register(
                "BottomRowDefinition",
                typeof(RowDefinition),
                typeof(GridSplitterMinHeightBehavior),
                new PropertyMetadata(null));

        private readonly GridSplitterMinLengthBehaviorLogic _gridSplitterMinLengthBehaviorLogic;

        public GridSplitterMinHeightBehavior()
        {
            _gridSplitterMinLengthBehaviorLogic = new GridSplitterMinLengthBehaviorLogic(this, GridSplitterMinLengthBehaviorLogic.GridDefinitionType.Rows);
        }

        protected override void OnAttached()
        {
            AssociatedObject.PreviewMouseDown += OnPreviewMouseDown;
            AssociatedObject.PreviewMouseMove += OnPreviewMouseMove;
            AssociatedObject.PreviewKeyDown += OnPreviewKeyDown;
        }

        private void OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Both press and move positions are taken relative to the enclosing Window. This keeps
            // the logic's drag delta in one fixed frame while the splitter itself moves.
            var mainWindow = AssociatedObject.FindVisualAncestor<Window>();
            e.Handled = _gridSplitterMinLengthBehaviorLogic.ShouldHandlePreviewMouseDown(e.LeftButton, e.GetPosition(mainWindow));
        }

        private void OnPreviewMouseMove(object sender, MouseEventArgs e)
        {
            var mainWindow = AssociatedObject.FindVisualAncestor<Window>();
            e.Handled = _gridSplitterMinLengthBehaviorLogic.ShouldHandlePreviewMouseMove(e.LeftButton, e.GetPosition(mainWindow));
        }

        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            GridSplitterMinLengthBehaviorLogic.ResizeDirection resizeDirection;

            // Up steps the splitter toward the top row, shrinking it, and Down shrinks the bottom
            // row. Any other key returns without setting Handled, so the splitter treats it as
            // usual.
            if (e.Key == Key.Up)
            {
                resizeDirection = GridSplitterMinLengthBehaviorLogic.ResizeDirection.Previous;
            }
            else if (e.Key == Key.Down)
            {
                resizeDirection = GridSplitterMinLengthBehaviorLogic.ResizeDirection.Next;
            }
            else
            {
                return;
            }

            // If the cast yields null, the logic checks with a zero increment.
            e.Handled = _gridSplitterMinLengthBehaviorLogic.ShouldHandlePreviewKeyDown(sender as GridSplitter, resizeDirection);
        }

        public RowDefinition TopRowDefinition
        {
            get => (RowDefinition)GetValue(TopRowDefinitionProperty);
            set => SetValue(TopRowDefinitionProperty, value);
        }

        public RowDefinition BottomRowDefinition
        {
            get => (RowDefinition)GetValue(BottomRowDefinitionProperty);
            set => SetValue(BottomRowDefinitionProperty, value);
        }

        public double PreviousNeighborActualLength => TopRowDefinition.ActualHeight;

        public double PreviousNeighborMinLength => TopRowDefinition.MinHeight;

        public double NextNeighborActualLength => BottomRowDefinition.ActualHeight;

        public double NextNeighborMinLength => BottomRowDefinition.MinHeight;
    }
}
