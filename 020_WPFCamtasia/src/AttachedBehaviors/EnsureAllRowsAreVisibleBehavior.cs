using System.Linq;
using System.Windows;
using System.Windows.Controls;

using Microsoft.Xaml.Behaviors;

namespace WPFCamtasia.AttachedBehaviors
{
    /// <summary>
    /// Shrinks the two adjustable rows so that every row of the grid fits into the parent's height.
    /// </summary>
    internal class EnsureAllRowsAreVisibleBehavior: Behavior<Grid>
    {
        public static readonly DependencyProperty AdjustableHeightRow1Property = DependencyProperty.Register(
            "AdjustableHeightRow1", typeof (RowDefinition), typeof (EnsureAllRowsAreVisibleBehavior),
            new PropertyMetadata(null));

        public static readonly DependencyProperty AdustableHeightRow2Property = DependencyProperty.Register(
            "AdustableHeightRow2", typeof (RowDefinition), typeof (EnsureAllRowsAreVisibleBehavior),
            new PropertyMetadata(null));

        private Grid _attachedGrid;

        protected override void OnAttached()
        {
            _attachedGrid = this.AssociatedObject;
            this._attachedGrid.SizeChanged += this.AttachedGridOnSizeChanged;
        }

        private void AttachedGridOnSizeChanged(object sender, SizeChangedEventArgs sizeChangedEventArgs)
        {
            this.EnsureAllRowsAreVisible();
        }

        /// <summary>
        /// gets the height of all of the rows
        /// gets the parent container's height
        /// if ( any adjustable rows can be shrunk ), set heights proportionately to fit
        /// </summary>
        private void EnsureAllRowsAreVisible()
        {
            // Fewer than two rows means there is nothing to balance.
            if (_attachedGrid.RowDefinitions.Count < 2)
                return;

            if (this.AdjustableHeightRow1 == null || this.AdustableHeightRow2 == null)
                return;

            // The grid's Parent must be a FrameworkElement; otherwise this line throws.
            double parentHeight = ((_attachedGrid.Parent) as FrameworkElement).ActualHeight;
            this.ProportionatelyResizeRowHeights(parentHeight, this.CollectRowHeights());
        }

        /// <summary>
        /// Method to iterate through the RowDefinitions of a grid  adding the current, fixed, and minimum height rows
        /// to a Dimension array
        /// </summary>
        /// <returns> a Dimension array containing elements of dimension data type </returns>
        private Dimension[] CollectRowHeights()
        {
            var initialDimensions = new System.Collections.Generic.List<Dimension>();
            foreach (RowDefinition row in this._attachedGrid.RowDefinitions)
            {
                // Only the two adjustable rows can shrink, down to their MinHeight. Every other
                // row is treated as fixed.
                initialDimensions.Add((row == this.AdjustableHeightRow1) || (row == this.AdustableHeightRow2)
                    ? new Dimension((int) row.ActualHeight, (int) row.MinHeight, false)
                    : new Dimension((int) row.ActualHeight, 0, true));
            }

            return initialDimensions.ToArray();
        }

        /// <summary>
        /// Method to calculate, if needed, new sizes for all dimensions so that everything is visible in the
        /// ActualHeight area of the parent, and update the RowDefinition height paramater
        /// </summary>
        /// <param name="viewableHeight"> the amount of vertical space in which all elements must fit </param>
        /// <param name="initialDimensions"> the initial values of all elements to be adjusted </param>
        private void ProportionatelyResizeRowHeights(double viewableHeight, Dimension[] initialDimensions)
        {
            var proportionCalculator = new ProportionCalculator();
            var referenceDimensions = proportionCalculator.CalculateProportions(viewableHeight, initialDimensions).ToArray();
            for (int index = 0; index < this._attachedGrid.RowDefinitions.Count; index++)
            {
                // The result is assumed to have one entry per row, in row order. The existing unit
                // type of each row (pixel or star) is kept.
                this._attachedGrid.RowDefinitions[index].Height =
                    new GridLength(referenceDimensions[index].CurrentSize,
                        this._attachedGrid.RowDefinitions[index].Height.GridUnitType);
            }
        }

        public RowDefinition AdjustableHeightRow1
        {
            get { return (RowDefinition) GetValue(AdjustableHeightRow1Property); }
            set { SetValue(AdjustableHeightRow1Property, value); }
        }

        public RowDefinition AdustableHeightRow2
        {
            get { return (RowDefinition) GetValue(AdustableHeightRow2Property); }
            set { SetValue(AdustableHeightRow2Property, value); }
        }
    }
}
