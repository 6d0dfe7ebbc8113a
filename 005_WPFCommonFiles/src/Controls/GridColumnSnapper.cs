/*
 * Lets a thumb placed in a Grid resize its own column and the next one, by mouse drag or by the
 * Left and Right keys, and snaps its own column to SnapLength once it would be SnapHitLength or
 * narrower. A drag start or key press builds a ResizeData snapshot of the grid, both columns and
 * their widths. Each move clamps the change to the columns' min and max widths, snaps it and
 * writes new widths. The snapshot is dropped when the drag or key press ends. Two star columns
 * trade space as star weights; otherwise only one column gets a pixel width.
 */
namespace WPFCommonFiles.Controls;

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Helpers;

/// <summary>This is a columnSnapper that snaps to a specified position.</summary>
public class GridColumnSnapper : Thumb
{
    /// <summary>
    /// Pixels moved per Left or Right key press; it is also the default SnapLength, and twice it is
    /// the default SnapHitLength.
    /// </summary>
    private const double KeyboardIncrementSmall = 10d;

    /// <summary>
    /// Pixels per key press while Shift is the only modifier held.
    /// </summary>
    private const double KeyboardIncrementLarge = 100d;

    /// <summary>
    /// Snapshot for the resize in progress; null when no drag or key move is active or when the
    /// snapper's placement cannot be resized. Methods that dereference it with ! run only after
    /// their caller has checked it is non-null.
    /// </summary>
    private ResizeData? _resizeData;

    /// <summary>
    /// Drag events drive the mouse path and OnKeyDown the keyboard path; both end in MoveSplitter.
    /// </summary>
    public GridColumnSnapper()
    {
        DragStarted += OnDragStarted;
        DragDelta += OnDragDelta;
        DragCompleted += OnDragCompleted;
    }

    #region protected methods
    /// <summary>Occurs when a keyboard key is pressed.</summary>
    /// <param name="e">The event data.</param>
    protected override void OnKeyDown(KeyEventArgs e)
    {
        base.OnKeyDown(e);

        // Shift must be the only modifier, so Shift+Ctrl falls back to the small step. Example:
        // Shift+Left gives -100, Right alone gives +10, and any other key gives 0.
        double horizontalChange = e.Key switch
        {
            Key.Left => -(Keyboard.Modifiers == ModifierKeys.Shift ? KeyboardIncrementLarge : KeyboardIncrementSmall),
            Key.Right => Keyboard.Modifiers == ModifierKeys.Shift ? KeyboardIncrementLarge : KeyboardIncrementSmall,
            _ => 0d,
        };

        // Other keys return without setting Handled, so they continue through normal key
        // processing.
        if (horizontalChange == 0)
        {
            return;
        }

        // A key press is a one-shot resize: the snapshot is built, used for one move, then
        // cleared.
        InitializeData();

        // check if the ResizeData was setup correctly (in case of an error in
        // InitializeData it might be null).
        if (_resizeData != null)
        {
            MoveSplitter(horizontalChange);
            // Cleared so no snapshot outlives the key press.
            _resizeData = null;
            // Marked handled only when a move was attempted, so arrow keys still bubble when the
            // snapper is not in a Grid or sits on an unusable column.
            e.Handled = true;
        }
    }
    #endregion protected methods

    #region private types
    /// <summary>
    /// Split: both columns are star and trade space as star weights. Resize1: only the snapper's
    /// own column gets a pixel width. Resize2: only the next column gets a pixel width.
    /// </summary>
    private enum SplitBehavior
    {
        Split,
        Resize1,
        Resize2,
    }

    /// <summary>
    /// Filled by InitializeData and SetupDefinitionsToResize. The declared widths let CancelResize
    /// restore the columns, and the actual widths let MoveSplitter detect that layout changed
    /// during a drag.
    /// </summary>
    private class ResizeData
    {
        public Grid? Grid { get; set; }

        public ColumnDefinition? Definition1 { get; set; }

        public ColumnDefinition? Definition2 { get; set; }

        public SplitBehavior SplitBehavior { get; set; }

        public int SplitterIndex { get; set; }

        public int Definition1Index { get; set; }

        public int Definition2Index { get; set; }

        /// <summary>
        /// Declared width (pixel, star or auto) that CancelResize writes back.
        /// </summary>
        public GridLength OriginalDefinition1Length { get; set; }

        public GridLength OriginalDefinition2Length { get; set; }

        /// <summary>
        /// Rendered width at setup; in Split mode the sum of both rendered widths must stay the
        /// same for moves to proceed.
        /// </summary>
        public double OriginalDefinition1ActualLength { get; set; }

        public double OriginalDefinition2ActualLength { get; set; }

        /// <summary>
        /// Smaller of the snapper's actual width and height, used as a minimum for the column that
        /// holds it.
        /// </summary>
        public double SplitterLength { get; set; }
    }
    #endregion private types

    #region private methods

    private static bool IsStar(ColumnDefinition definition) => definition.Width.IsStar;

    private static void SetDefinitionLength(ColumnDefinition definition, GridLength length)
        => definition.SetValue(ColumnDefinition.WidthProperty, length);

    /// <summary>
    /// Rounds a pixel change to the device pixel grid. Example: 10.3 at scale 1.5 gives
    /// Math.Round(15.45) = 15, then 15 / 1.5 = 10; at scale 1 it gives Math.Round(10.3) = 10.
    /// </summary>
    private static double RoundLayoutValue(double value, double dpiScale)
    {
        double newValue;

        // If DPI == 1, don't use DPI-aware rounding.
        if (!AreClose(dpiScale, 1.0))
        {
            newValue = Math.Round(value * dpiScale) / dpiScale;

            // If rounding produces a value unacceptable to layout (NaN, Infinity or MaxValue), use the original value.
            if (double.IsNaN(newValue) ||
                double.IsInfinity(newValue) ||
                AreClose(newValue, double.MaxValue))
            {
                newValue = value;
            }
        }
        else
        {
            newValue = Math.Round(value);
        }

        return newValue;
    }

    private static bool AreClose(double value1, double value2)
    {
        // in case they are Infinities (then epsilon check does not work)
        if (value1 == value2)
        {
            return true;
        }

        // Example: 1.0 and 1.0005 count as close; 1.0 and 1.002 do not.
        return Math.Abs(value1 - value2) < 0.001;
    }

    /// <summary>Before GridColumnSnapper dragging (and looking up the ResizeData) based on the cursor position.</summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The event data.</param>
    private void OnDragStarted(object sender, DragStartedEventArgs e) => InitializeData();

    /// <summary>Resize the Columns when GridColumnSnapper is dragged. The actual ResizeData is setup in the
    /// DragStarted event handler (OnDragStarted).</summary>
    private void OnDragDelta(object sender, DragDeltaEventArgs e)
    {
        // Null when DragStarted found no resizable columns or an earlier move cancelled the
        // resize, so the remaining deltas of that drag are ignored.
        if (_resizeData != null)
        {
            var horizontalChange = e.HorizontalChange;
            MoveSplitter(horizontalChange);
        }
    }

    /// <summary>
    /// Drops the snapshot so the next drag starts from fresh widths; the last widths written stay
    /// in place.
    /// </summary>
    private void OnDragCompleted(object sender, DragCompletedEventArgs e)
    {
        if (_resizeData != null)
        {
            _resizeData = null;
        }
    }

    /// <summary>
    /// Computes the allowed range for the change from the current actual widths and each column's
    /// MinWidth and MaxWidth. Example in Split mode: column 1 at 200 with min 50 and no max, column
    /// 2 at 300 with max 400 and min 0, gives minDelta = -min(150, 100) = -100 and maxDelta =
    /// min(infinity, 300) = 300.
    /// </summary>
    private void GetDeltaConstraints(out double minDelta, out double maxDelta)
    {
        var definition1ActualLength = _resizeData!.Definition1!.ActualWidth;
        var definition1MinLength = _resizeData.Definition1.MinWidth;
        var definition1MaxLength = _resizeData.Definition1.MaxWidth;

        var definition2ActualLength = _resizeData.Definition2!.ActualWidth;
        var definition2MinLength = _resizeData.Definition2.MinWidth;
        var definition2MaxLength = _resizeData.Definition2.MaxWidth;

        // save at least SplitterLength for the splitter itself.
        if (_resizeData.SplitterIndex == _resizeData.Definition1Index)
        {
            definition1MinLength = Math.Max(definition1MinLength, _resizeData.SplitterLength);
        }
        else if (_resizeData.SplitterIndex == _resizeData.Definition2Index)
        {
            definition2MinLength = Math.Max(definition2MinLength, _resizeData.SplitterLength);
        }

        if (_resizeData.SplitBehavior == SplitBehavior.Split)
        {
            minDelta = -Math.Min(definition1ActualLength - definition1MinLength, definition2MaxLength - definition2ActualLength);
            maxDelta = Math.Min(definition1MaxLength - definition1ActualLength, definition2ActualLength - definition2MinLength);
        }
        else if (_resizeData.SplitBehavior == SplitBehavior.Resize1)
        {
            // Resize1: only column 1 changes width, so only its own limits bound the change.
            minDelta = definition1MinLength - definition1ActualLength;
            maxDelta = definition1MaxLength - definition1ActualLength;
        }
        else
        {
            // Resize2: a positive change shrinks column 2, so growing it to its max gives the
            // lowest delta and shrinking it to its min the highest. Example: width 300, min 100
            // and max 500 give -200 to 200.
            minDelta = definition2ActualLength - definition2MaxLength;
            maxDelta = definition2ActualLength - definition2MinLength;
        }
    }

    /// <summary>
    /// Writes the new widths. In Split mode the pixel widths become star weights, and every other
    /// star column is reweighted to its current actual width, so all star columns share one scale
    /// and the columns not being dragged keep their size.
    /// </summary>
    private void SetLengths(double definition1Pixels, double definition2Pixels)
    {
        if (_resizeData!.SplitBehavior == SplitBehavior.Split)
        {
            var definitions = _resizeData.Grid!.ColumnDefinitions;
            var definitionIndex = 0;
            foreach (var definition in definitions)
            {
                if (definitionIndex == _resizeData.Definition1Index)
                {
                    SetDefinitionLength(definition, new GridLength(definition1Pixels, GridUnitType.Star));
                }
                else if (definitionIndex == _resizeData.Definition2Index)
                {
                    SetDefinitionLength(definition, new GridLength(definition2Pixels, GridUnitType.Star));
                }
                else if (IsStar(definition))
                {
                    SetDefinitionLength(definition, new GridLength(definition.ActualWidth, GridUnitType.Star));
                }

                ++definitionIndex;
            }
        }
        else if (_resizeData.SplitBehavior == SplitBehavior.Resize1)
        {
            // Only column 1 receives a pixel width; the other column's declared width is left as
            // it is.
            SetDefinitionLength(_resizeData.Definition1!, new GridLength(definition1Pixels));
        }
        else // SplitBehavior.Resize2
        {
            SetDefinitionLength(_resizeData.Definition2!, new GridLength(definition2Pixels));
        }
    }

    /// <summary>
    /// Turns a raw horizontal change into new column widths: rounds it to device pixels when layout
    /// rounding is on, checks that the snapshot still matches the layout, clamps it to the
    /// constraints, inverts it for a differing flow direction, applies snapping, then writes the
    /// lengths.
    /// </summary>
    private void MoveSplitter(double horizontalChange)
    {
        var tempHorizontalChange = horizontalChange;

        if (UseLayoutRounding)
        {
            tempHorizontalChange = RoundLayoutValue(tempHorizontalChange, DPIHelper.GetDpiOfVisual(this).DpiScaleX);
        }

        var definition1 = _resizeData!.Definition1;

        var definition2 = _resizeData.Definition2;

        if (definition1 is not null && definition2 is not null)
        {
            // Save guard condition - ensure that our data is still valid.
            var definition1ActualLength = definition1.ActualWidth;
            var definition2ActualLength = definition2.ActualWidth;

            // In Split mode the two columns' total must equal the snapshot's; if layout has
            // changed it, for example by resizing the grid, the declared widths are restored and
            // the resize ends.
            if (_resizeData.SplitBehavior == SplitBehavior.Split &&
                !AreClose(definition1ActualLength + definition2ActualLength,
                _resizeData.OriginalDefinition1ActualLength + _resizeData.OriginalDefinition2ActualLength))
            {
                CancelResize();
                return;
            }

            GetDeltaConstraints(out var minDelta, out var maxDelta);

            // When the snapper's flow direction differs from the grid's, the horizontal movement
            // is inverted before clamping.
            if (!FlowDirection.Equals(_resizeData.Grid!.FlowDirection))
            {
                tempHorizontalChange = -tempHorizontalChange;
            }

            // Example: a change of 80 with an allowed range of -100 to 30 is clamped to 30.
            var delta = Math.Min(Math.Max(tempHorizontalChange, minDelta), maxDelta);
            delta = SnapDelta(definition1ActualLength, delta);

            var definition1PixelLength = definition1ActualLength + delta;
            // Column 2 gets whatever column 1 gives up, so their sum stays constant. Example:
            // widths 200 and 300 with a delta of -50 become 150 and 350.
            var definition2PixelLength = definition1ActualLength + definition2ActualLength - definition1PixelLength;

            SetLengths(definition1PixelLength, definition2PixelLength);
        }
    }

    /// <summary>
    /// If the snapper's column would end at SnapHitLength or less, returns the delta that lands it
    /// exactly on SnapLength. Example with the defaults 20 and 10: width 100 and delta -85 give 15,
    /// which is at most 20, so the delta becomes 10 - 100 = -90 and the width becomes 10.
    /// </summary>
    private double SnapDelta(double length1, double delta)
    {
        if (length1 + delta <= SnapHitLength)
        {
            return SnapLength - length1;
        }

        return delta;
    }

    /// <summary>
    /// Width that column 1 jumps to once it comes within SnapHitLength; the default is 10.
    /// </summary>
    public double SnapLength
    {
        get => (double)GetValue(SnapLengthProperty);
        set => SetValue(SnapLengthProperty, value);
    }

    /// <summary>
    /// Width at or below which column 1 snaps; the default is 20.
    /// </summary>
    public double SnapHitLength
    {
        get => (double)GetValue(SnapHitLengthProperty);
        set => SetValue(SnapHitLengthProperty, value);
    }

    #region dependency properties
    public static readonly DependencyProperty SnapLengthProperty =
        DependencyProperty.Register(nameof(SnapLength), typeof(double), typeof(GridColumnSnapper), new PropertyMetadata(KeyboardIncrementSmall));

    public static readonly DependencyProperty SnapHitLengthProperty =
        DependencyProperty.Register(nameof(SnapHitLength), typeof(double), typeof(GridColumnSnapper), new PropertyMetadata(KeyboardIncrementSmall * 2));
    #endregion dependency properties

    /// <summary>
    /// Writes both columns' declared widths back from the snapshot and ends the resize; later
    /// deltas of the same drag are then ignored.
    /// </summary>
    private void CancelResize()
    {
        SetDefinitionLength(_resizeData!.Definition1!, _resizeData.OriginalDefinition1Length);
        SetDefinitionLength(_resizeData.Definition2!, _resizeData.OriginalDefinition2Length);
        _resizeData = null;
    }

    /// <summary>
    /// Only a snapper whose logical parent is a Grid builds a snapshot; otherwise _resizeData is
    /// left unchanged.
    /// </summary>
    private void InitializeData()
    {
        if (Parent is Grid grid)
        {
            _resizeData = new ResizeData
            {
                Grid = grid,
                SplitterLength = Math.Min(ActualWidth, ActualHeight),
            };

            // A snapper spanning several columns, or sitting in the grid's last column, yields no
            // snapshot.
            if (!SetupDefinitionsToResize())
            {
                _resizeData = null;
            }
        }
    }

    // Initializes _resizeData.Definition1, Definition2, Index1 and Index2.
    // This is not done until a GridColumnSnapper is actually moved and then the resizeDate structure is
    // cached away until the dragging is over. Handles Star, Auto, and Pixel GridLengthTypes.
    private bool SetupDefinitionsToResize()
    {
        // Only a snapper placed in exactly one column is supported.
        if ((int)GetValue(Grid.ColumnSpanProperty) != 1)
        {
            return false;
        }

        // Grab the current grid column index info...
        var splitterColumn = (int)GetValue(Grid.ColumnProperty);

        // By default we resize the two columns bordering us.
        var definition1Index = splitterColumn;
        // Example: a snapper in column 2 of a 4-column grid resizes columns 2 and 3; in column 3
        // there is no next column, so setup fails.
        var definition2Index = splitterColumn + 1;

        var definitionCount = _resizeData!.Grid!.ColumnDefinitions.Count;
        if (definition1Index < 0 || definition2Index >= definitionCount)
        {
            return false;
        }

        _resizeData.SplitterIndex = splitterColumn;
        _resizeData.Definition1Index = definition1Index;
        _resizeData.Definition1 = _resizeData.Grid.ColumnDefinitions[definition1Index];
        // Declared and actual widths are captured once here; they are the baseline for
        // CancelResize and for the Split-mode check in MoveSplitter.
        _resizeData.OriginalDefinition1Length = _resizeData.Definition1.Width;
        _resizeData.OriginalDefinition1ActualLength = _resizeData.Definition1.ActualWidth;

        _resizeData.Definition2Index = definition2Index;
        _resizeData.Definition2 = _resizeData.Grid.ColumnDefinitions[definition2Index];
        _resizeData.OriginalDefinition2Length = _resizeData.Definition2.Width;
        _resizeData.OriginalDefinition2ActualLength = _resizeData.Definition2.ActualWidth;

        var isDefinition1StarDefined = IsStar(_resizeData.Definition1);
        var isDefinition2StarDefined = IsStar(_resizeData.Definition2);

        // Example: star then pixel gives Resize2, so only the pixel column is set; a pixel or auto
        // first column gives Resize1, whatever the second column is.
        if (isDefinition1StarDefined && isDefinition2StarDefined)
        {
            _resizeData.SplitBehavior = SplitBehavior.Split;
        }
        else
        {
            _resizeData.SplitBehavior = isDefinition1StarDefined ? SplitBehavior.Resize2 : SplitBehavior.Resize1;
        }

        return true;
    }
    #endregion private methods
}
