/*
 * Decides whether a splitter move from the mouse or an arrow key would push either neighbor below
 * its minimum length, and returns true when the event should be swallowed. A mouse press records
 * the start point and both neighbors' lengths, and later moves are judged against that snapshot.
 * ShouldHandlePreviewMouseDown must therefore run before ShouldHandlePreviewMouseMove. The grid
 * type selects the Y axis for rows and X for columns.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WPFCamtasia.EditorWindow
{
    public class GridSplitterMinLengthBehaviorLogic
    {
        public enum GridDefinitionType
        {
            Rows,

            Columns
        }

        public enum ResizeDirection
        {
            Previous,

            Next
        }

        private readonly IGridSplitterMinLengthBehavior _gridSplitterMinLengthBehavior;
        private readonly GridDefinitionType _gridDefinitionType;

        private Point _startDragPosition;
        private double _previousNeighborStartLength;
        private double _nextNeighborStartLength;

        public GridSplitterMinLengthBehaviorLogic(IGridSplitterMinLengthBehavior gridSplitterMinLengthBehavior, GridDefinitionType gridDefinitionType)
        {
            _gridSplitterMinLengthBehavior = gridSplitterMinLengthBehavior ?? throw new ArgumentNullException("gridSplitterMinLengthBehavior");
            _gridDefinitionType = gridDefinitionType;
        }

        public bool ShouldHandlePreviewMouseDown(MouseButtonState leftMouseButtonState, Point relativeMousePosition)
        {
            if (leftMouseButtonState != MouseButtonState.Pressed)
            {
                return false;
            }

            _startDragPosition = relativeMousePosition;
            _previousNeighborStartLength = _gridSplitterMinLengthBehavior.PreviousNeighborActualLength;
            _nextNeighborStartLength = _gridSplitterMinLengthBehavior.NextNeighborActualLength;
            
            // Always false, so the splitter still receives the press and starts its own drag.
            return false;
        }

        public bool ShouldHandlePreviewMouseMove(MouseButtonState leftMouseButtonState, Point relativeMousePosition)
        {
            if (leftMouseButtonState != MouseButtonState.Pressed)
            {
                return false;
            }

            Vector delta = relativeMousePosition - _startDragPosition;

            double deltaLength = _gridDefinitionType == GridDefinitionType.Rows ? delta.Y : delta.X;

            // The previous neighbor grows by the delta while the next one shrinks by it. For
            // lengths 200 (min 150) and 300 (min 100) dragged 60 up, 140 < 150, so the move is
            // swallowed.
            double prevLength = _previousNeighborStartLength + deltaLength;
            double nextLength = _nextNeighborStartLength - deltaLength;

            if (prevLength < _gridSplitterMinLengthBehavior.PreviousNeighborMinLength
                || nextLength < _gridSplitterMinLengthBehavior.NextNeighborMinLength)
            {
                return true;
            }

            return false;
        }

        public bool ShouldHandlePreviewKeyDown(GridSplitter gridSplitter, ResizeDirection resizeDirection)
        {
            double keyboardIncrement = gridSplitter?.KeyboardIncrement ?? 0;

            // && binds tighter than ||, so each direction tests only its own neighbor. Actual 155,
            // increment 10 and min 150 give 145 < 150, so the key is swallowed.
            if (resizeDirection == ResizeDirection.Previous
                && _gridSplitterMinLengthBehavior.PreviousNeighborActualLength - keyboardIncrement < _gridSplitterMinLengthBehavior.PreviousNeighborMinLength
                || resizeDirection == ResizeDirection.Next
                && _gridSplitterMinLengthBehavior.NextNeighborActualLength - keyboardIncrement < _gridSplitterMinLengthBehavior.NextNeighborMinLength)
            {
                return true;
            }

            return false;
        }
    }
}
