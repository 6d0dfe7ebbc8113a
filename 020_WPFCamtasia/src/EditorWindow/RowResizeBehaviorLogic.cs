/*
 * Decides whether a splitter step should be blocked, and remembers the bottom row's height across
 * collapse and restore. A left-button press records the mouse position and both rows' actual
 * heights. Each move with the button held computes the heights that move would produce, and blocks
 * the move if either falls below its minimum.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WPFCamtasia.EditorWindow
{
    public class RowResizeBehaviorLogic
    {
        private readonly IRowResizeBehavior _rowResizeBehavior;
        private Point _startDragPos;
        private double _startTopRowHeight;
        private double _startBottomRowHeight;
        /// <summary>
        /// Saved by CollapseBottomRow and written back by RestoreBottomRow.
        /// </summary>
        private GridLength _restorableBottomRowHeight;

        public RowResizeBehaviorLogic(IRowResizeBehavior rowResizeBehavior)
        {
            _rowResizeBehavior = rowResizeBehavior ??
                                 throw new ArgumentNullException(nameof(rowResizeBehavior));
        }

        public bool ShouldHandlePreviewMouseDown(MouseButtonState leftMouseButtonState, Point relativeMousePosition)
        {
            if (leftMouseButtonState != MouseButtonState.Pressed)
            {
                return false;
            }

            // Returns false so the press still reaches the splitter; only the baseline for later
            // moves is recorded.
            _startDragPos = relativeMousePosition;
            _startTopRowHeight = _rowResizeBehavior.TopRowActualHeight;
            _startBottomRowHeight = _rowResizeBehavior.BottomRowActualHeight;
            return false;
        }

        public bool ShouldHandlePreviewMouseMove(MouseButtonState leftMouseButtonState, Point relativeMousePosition)
        {
            if (leftMouseButtonState != MouseButtonState.Pressed)
            {
                return false;
            }

            // Example: start heights of 300 and 200 and a mouse moved down 150 give a top of 450
            // and a bottom of 50. With a bottom minimum of 100, that move is blocked.
            Vector deltaPos = relativeMousePosition - _startDragPos;
            double newTopHeight = _startTopRowHeight + deltaPos.Y;
            double newBottomHeight = _startBottomRowHeight - deltaPos.Y;

            if (newTopHeight < _rowResizeBehavior.TopRowMinHeight || newBottomHeight <
                _rowResizeBehavior.BottomRowMinHeight)
            {
                return true;
            }

            return false;
        }

        public bool ShouldHandlePreviewKeyDown(GridSplitter gridSplitter, Key keyPressed)
        {
            double pixelsToMove = gridSplitter?.KeyboardIncrement ?? 0;

            // Up shrinks the top row and Down shrinks the bottom row by one keyboard increment.
            // The key is blocked when that step would go below the row's minimum; other keys pass
            // through.
            if (keyPressed == Key.Up && (_rowResizeBehavior.TopRowActualHeight - pixelsToMove) <
                _rowResizeBehavior.TopRowMinHeight
                || keyPressed == Key.Down && (_rowResizeBehavior.BottomRowActualHeight - pixelsToMove) <
                _rowResizeBehavior.BottomRowMinHeight)
            {
                return true;
            }

            return false;
        }

        public void CollapseBottomRow()
        {
            // Saving the GridLength rather than the actual height keeps its unit type, such as
            // star sizing, for the restore.
            _restorableBottomRowHeight = _rowResizeBehavior.BottomRowHeight;
            _rowResizeBehavior.BottomRowHeight = new GridLength(0);
        }

        public void RestoreBottomRow()
        {
            _rowResizeBehavior.BottomRowHeight = _restorableBottomRowHeight;
        }
    }
}
