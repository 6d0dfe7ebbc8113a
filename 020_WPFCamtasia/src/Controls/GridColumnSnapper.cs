/*
 * Lets a Thumb placed in a Grid cell resize its own column and the column to its right by
 * dragging, and snaps the left column to a fixed width when it would end up too narrow.
 * DragStarted builds a ResizeData snapshot of both columns, their starting widths and a split
 * mode. Each DragDelta then rounds the horizontal change, clamps it to both columns' Min/Max
 * widths, applies the snap and writes the new widths. DragCompleted discards the snapshot. All
 * handlers share _resizeData, and while it is null every delta is ignored.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using WPFCommonFiles.Helpers;

namespace WPFCamtasia.Controls
{
    /// <summary>
    /// A thumb to allow resizing columns of a grid with a snap point
    /// </summary>
    internal class GridColumnSnapper : Thumb
    {
        #region DependencyProperties..

        /// <summary>
        /// The width column one is set to when a drag would leave it at or below SnapHitLength; the
        /// default is 10.
        /// </summary>
        public static readonly DependencyProperty SnapLengthProperty =
            DependencyProperty.Register("SnapLength", typeof(double), typeof(GridColumnSnapper),
            new PropertyMetadata(10.0));

        /// <summary>
        /// A threshold on column one's proposed width after clamping, not a distance from
        /// SnapLength; the default is 20.
        /// </summary>
        public static readonly DependencyProperty SnapHitLengthProperty =
            DependencyProperty.Register("SnapHitLength", typeof(double), typeof(GridColumnSnapper),
            new PropertyMetadata(20.0));

        #endregion

        #region Init..

        public GridColumnSnapper()
        {
            // The handlers work as one sequence per drag: the start handler creates _resizeData,
            // the delta handler reads it, and the completed handler clears it.
            DragStarted += OnDragStarted;
            DragDelta += OnDragDelta;
            DragCompleted += OnDragCompleted;
        }

        #endregion

        #region Properties..

        /// <summary>
        /// Length to snap to
        /// </summary>
        public double SnapLength
        {
            get => ( double ) GetValue(SnapLengthProperty);
            set => SetValue(SnapLengthProperty, value);
        }

        /// <summary>
        /// If the move is within this are of the snap length, it will snap.
        /// </summary>
        public double SnapHitLength
        {
            get => ( double ) GetValue(SnapHitLengthProperty);
            set => SetValue(SnapHitLengthProperty, value);
        }

        #endregion

        #region Static Helpers..

        private static bool IsStar(ColumnDefinition definition)
        {
            return definition.Width.IsStar;
        }

        private static void SetDefinitionLength(ColumnDefinition definition, GridLength length)
        {
            definition.SetValue(ColumnDefinition.WidthProperty, length);
        }

        /// <summary>
        /// Snaps a value to the device pixel grid. At dpiScale 1.5, the value 3.4 gives
        /// Math.Round(5.1) / 1.5 = 5 / 1.5 ≈ 3.333. At a scale within 0.001 of 1, this is a plain
        /// Math.Round, so 3.4 becomes 3.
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

        /// <summary>
        /// Compares with an absolute tolerance of 0.001. The exact-equality test must come first:
        /// the difference of two equal infinities is NaN, and NaN &lt; 0.001 is false.
        /// </summary>
        private static bool AreClose(double value1, double value2)
        {
            // In case they are Infinities.
            if (value1 == value2)
            {
                return true;
            }
            return Math.Abs(value1 - value2) < 0.001;
        }
        #endregion
        #region Event Handlers..

        private void OnDragStarted(object sender, DragStartedEventArgs e)
        {
            InitializeData();
        }

        private void OnDragDelta(object sender, DragDeltaEventArgs e)
        {
            // _resizeData is null if the thumb's parent is not a Grid, if the column setup was
            // rejected, or after a cancel; in all these cases the delta is dropped.
            if (_resizeData != null)
            {
                double delta = e.HorizontalChange;
                MoveSplitter(delta);
            }
        }

        private void OnDragCompleted(object sender, DragCompletedEventArgs e)
        {
            if (_resizeData != null)
            {
                _resizeData = null;
            }
        }

        #endregion 
        
        /// <summary>
        /// Gives the range a delta may take from the columns' current actual widths and their
        /// Min/Max widths. Split example: widths 200 and 300, MinWidth 50 each, MaxWidth infinite;
        /// minDelta = -Min(150, ∞) = -150 and maxDelta = Min(∞, 250) = 250.
        /// </summary>
        private void GetDeltaConstraints(out double minDelta, out double maxDelta)
        {
            double definition1Length = _resizeData.Definition1.ActualWidth;
            double definition1MinLength = _resizeData.Definition1.MinWidth;
            double definition1MaxLength = _resizeData.Definition1.MaxWidth;

            double definition2Length = _resizeData.Definition2.ActualWidth;
            double definition2MinLength = _resizeData.Definition2.MinWidth;
            double definition2MaxLength = _resizeData.Definition2.MaxWidth;

            // Account for splitter size
            if (_resizeData.SplitterIndex == _resizeData.Definition1Index)
            {
                // The thumb sits in column one, so that column may not shrink below the thumb's
                // smaller dimension. SetupDefinitionsToResize always sets SplitterIndex equal to
                // Definition1Index, so this branch is the one taken.
                definition1MinLength = Math.Max(definition1MinLength, _resizeData.SplitterLength);
            }
            else if (_resizeData.SplitterIndex == _resizeData.Definition2Index)
            {
                definition2MinLength = Math.Max(definition2MinLength, _resizeData.SplitterLength);
            }

            switch (_resizeData.SplitBehavior)
            {
                case SplitBehavior.Split:
                    minDelta = -Math.Min(definition1Length - definition1MinLength, definition2MaxLength - definition2Length);
                    maxDelta = Math.Min(definition1MaxLength - definition1Length, definition2Length - definition2MinLength);
                    break;
                case SplitBehavior.Resize1:
                    minDelta = definition1MinLength - definition1Length;
                    maxDelta = definition1MaxLength - definition1Length;
                    break;
                default: // SplitBehavior.Resize2
                    // Here a positive delta shrinks column two, so the bounds are mirrored. A
                    // delta of definition2Length - definition2MinLength leaves that column exactly
                    // at its MinWidth.
                    minDelta = definition2Length - definition2MaxLength;
                    maxDelta = definition2Length - definition2MinLength;
                    break;
            }
        }

        /// <summary>
        /// In Split mode, both columns become star values equal to their pixel widths. Every other
        /// star column is rewritten as a star equal to its current actual width, so that star
        /// ratios match pixels and those columns keep their size; non-star columns are left alone.
        /// In the other modes, only the resized column gets an absolute pixel width.
        /// </summary>
        private void SetLengths(double definition1Pixels, double definition2Pixels)
        {
            if (_resizeData.SplitBehavior == SplitBehavior.Split)
            {
                // Change the definitions lengths using the value in pixels.
                ColumnDefinitionCollection definitions = _resizeData.Grid.ColumnDefinitions;

                // The loop keeps its own index because foreach gives none; it is matched against
                // the two stored indices.
                int count = 0;
                foreach (ColumnDefinition definition in definitions)
                {
                    if (count == _resizeData.Definition1Index)
                    {
                        SetDefinitionLength(definition, new GridLength(definition1Pixels, GridUnitType.Star));
                    }
                    else if (count == _resizeData.Definition2Index)
                    {
                        SetDefinitionLength(definition, new GridLength(definition2Pixels, GridUnitType.Star));
                    }
                    else
                    {
                        // Need to normalize all the other definitions so that no other definition uses pixels since RS ignores the MinSize then.
                        if (IsStar(definition))
                        {
                            SetDefinitionLength(definition, new GridLength(definition.ActualWidth, GridUnitType.Star));
                        }
                    }
                    count++;
                }
            }
            else if (_resizeData.SplitBehavior == SplitBehavior.Resize1)
            {
                SetDefinitionLength(_resizeData.Definition1, new GridLength(definition1Pixels));
            }
            else
            {
                SetDefinitionLength(_resizeData.Definition2, new GridLength(definition2Pixels));
            }
        }

        /// <summary>
        /// The order of steps matters: round, check the Split total, get the constraints, correct
        /// for flow direction, clamp, snap, and only then write the widths.
        /// </summary>
        private void MoveSplitter(double horizontalChange)
        {
            double delta = horizontalChange;

            // With layout rounding on, the delta is rounded to this visual's horizontal DPI scale,
            // so the widths it produces stay on whole device pixels.
            if (UseLayoutRounding)
            {
                delta = RoundLayoutValue(delta, DPIHelper.GetDpiOfVisual(this).DpiScaleX);
            }

            ColumnDefinition definition1 = _resizeData.Definition1;
            ColumnDefinition definition2 = _resizeData.Definition2;

            if (definition1 != null && definition2 != null)
            {
                double definition1ActualLength = definition1.ActualWidth;
                double definition2ActualLength = definition2.ActualWidth;

                // In Split mode, if the pair's combined actual width differs by 0.001 or more from
                // its total at drag start, the drag is cancelled. Both original Width values are
                // restored, and later deltas are ignored.
                if ((_resizeData.SplitBehavior == SplitBehavior.Split) &&
                    !AreClose(definition1ActualLength + definition2ActualLength, _resizeData.OriginalDefinition1ActualLength + _resizeData.OriginalDefinition2ActualLength))
                {
                    CancelResize();
                    return;
                }

                // Calculate delta constraints (min / max deltas).
                double minDelta, maxDelta;
                GetDeltaConstraints(out minDelta, out maxDelta);

                // When the thumb's FlowDirection differs from the grid's, its horizontal axis runs
                // opposite to the grid's columns, so the sign is flipped before clamping.
                if (FlowDirection != _resizeData.Grid.FlowDirection)
                {
                    delta = -delta;
                }

                // Clamps to [minDelta, maxDelta]. For example, -180 with minDelta -150 becomes
                // -150.
                delta = Math.Min(Math.Max(delta, minDelta), maxDelta);

                // Snap to snap delta
                delta = SnapDelta(definition1ActualLength, delta);


                // Column two takes whatever column one gains or loses, so the pair's total stays
                // the same. Widths 200 and 300 with delta 40 give 240 and 260.
                double definition1Pixels = definition1ActualLength + delta;
                double definition2Pixels = definition1ActualLength + definition2ActualLength - definition1Pixels;
                SetLengths(definition1Pixels, definition2Pixels);
            }
        }

        /// <summary>
        /// Returns the delta that puts column one exactly at SnapLength when its proposed width is
        /// at or below SnapHitLength. With the defaults, width 100 and delta -85 give 15 ≤ 20, so
        /// the delta becomes 10 - 100 = -90 and the column ends at 10. A proposed width of 25 is
        /// left unchanged.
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
        /// Restores the Width values saved at drag start, which are GridLengths and so keep their
        /// star or pixel unit. It then clears the state, so nothing moves until the next
        /// DragStarted.
        /// </summary>
        private void CancelResize()
        {
            SetDefinitionLength(_resizeData.Definition1, _resizeData.OriginalDefinition1Length);
            SetDefinitionLength(_resizeData.Definition2, _resizeData.OriginalDefinition2Length);
            _resizeData = null;
        }

        private void InitializeData()
        {
            // Only a thumb whose direct Parent is a Grid can resize. Otherwise _resizeData stays
            // null and the drag does nothing.
            if (Parent is Grid grid)
            {
                _resizeData = new ResizeData();
                _resizeData.Grid = grid;
                // The smaller of the thumb's two dimensions is used as its thickness, so the same
                // code works for a tall, thin thumb.
                _resizeData.SplitterLength = Math.Min(ActualWidth, ActualHeight);
                if (!SetupDefinitionsToResize())
                {
                    _resizeData = null;
                    return;
                }
            }
        }

        private bool SetupDefinitionsToResize()
        {
            // A thumb spanning more than one column is rejected, since only the one column to its
            // right can be paired with it.
            if (( int ) GetValue(Grid.ColumnSpanProperty) != 1)
            {
                return false;
            }

            int firstDefinitionIndex = ( int ) GetValue(Grid.ColumnProperty);

            // Currently we don't support spanning.
            int secondDefinitionIndex = checked(firstDefinitionIndex + 1);

            // Verify that we have valid indices.
            int definitionsCount = _resizeData.Grid.ColumnDefinitions.Count;  // Cache the coll count since this operation is expensive.
            // A thumb in the last column has no right-hand neighbour, and a negative column is
            // invalid; either case gives false, and InitializeData then drops the snapshot.
            if (firstDefinitionIndex < 0 || secondDefinitionIndex >= definitionsCount)
            {
                return false;
            }

            _resizeData.SplitterIndex = firstDefinitionIndex;

            _resizeData.Definition1Index = firstDefinitionIndex;
            _resizeData.Definition1 = _resizeData.Grid.ColumnDefinitions[firstDefinitionIndex];
            // The Width and ActualWidth captured here back both CancelResize and the Split-mode
            // total check in MoveSplitter.
            _resizeData.OriginalDefinition1Length = _resizeData.Definition1.Width;
            _resizeData.OriginalDefinition1ActualLength = _resizeData.Definition1.ActualWidth;

            _resizeData.Definition2Index = secondDefinitionIndex;
            _resizeData.Definition2 = _resizeData.Grid.ColumnDefinitions[secondDefinitionIndex];
            _resizeData.OriginalDefinition2Length = _resizeData.Definition2.Width;
            _resizeData.OriginalDefinition2ActualLength = _resizeData.Definition2.ActualWidth;

            // Will be used to figure out which definitions to split.
            bool d1IsStar = IsStar(_resizeData.Definition1);
            bool d2IsStar = IsStar(_resizeData.Definition2);

            // If both are star lets try to split them so they can halp smooth resizing. 
            if (d1IsStar && d2IsStar)
            {
                _resizeData.SplitBehavior = SplitBehavior.Split;
            }
            else
            {
                // If only column one is star, column two is resized; in every other case,
                // including both columns being non-star, column one is resized. Resizing only the
                // non-star column lets the star layout absorb the difference.
                _resizeData.SplitBehavior = d1IsStar ? SplitBehavior.Resize2 : SplitBehavior.Resize1;
            }

            return true;
        }

        /// <summary>
        /// Dictates how delta changes are split between the two definitions to resize.
        /// </summary>
        private enum SplitBehavior
        {
            /// <summary>
            /// Resize is split between both definitions
            /// </summary>
            Split,

            /// <summary>
            /// Only definition 1 is changed
            /// </summary>
            Resize1,

            /// <summary>
            /// Only definition 2 is changed
            /// </summary>
            Resize2
        }

        /// <summary>
        /// Data for the resizing operation
        /// </summary>
        private class ResizeData
        {
            public Grid Grid { get; set; }
            public ColumnDefinition Definition1 { get; set; }
            public ColumnDefinition Definition2 { get; set; }
            public SplitBehavior SplitBehavior { get; set; }

            public int SplitterIndex { get; set; }          // Index of the splitter within the grid
            public int Definition1Index { get; set; }       // Index of the definition1 in the ColumnDefinitions collection
            public int Definition2Index { get; set; }       // Index of the definition2 in the ColumnDefinitions collection
            public GridLength OriginalDefinition1Length { get; set; }
            public GridLength OriginalDefinition2Length { get; set; }
            public double OriginalDefinition1ActualLength { get; set; }
            public double OriginalDefinition2ActualLength { get; set; }
            public double SplitterLength { get; set; }
        }

        /// <summary>
        /// Non-null only between a valid DragStarted and DragCompleted or a cancel; every resize
        /// method assumes it is set.
        /// </summary>
        private ResizeData _resizeData;

    }
}
