using System.Windows;
using Microsoft.Xaml.Behaviors;

namespace WPFTimeline.AttachedBehaviors
{
    /// <summary>
    /// This behavior was created to take the place of binding the ActualHeight of an element to a binding when in a virtualized control such as a ListBox.
    /// There are bugs that occur when using RelativeSource FindAncestor in a binding to report the specific Actual Height is not being reported at a required time.
    /// This seems to be limited to the case of a binding to an element in a virtualized control.
    /// </summary>
    public class ElementHeightReporter : Behavior<FrameworkElement>
    {
        #region Fields

        /// <summary>
        /// Captured at attach time. UpdateHeight relies on it, and the handlers are never detached.
        /// </summary>
        private FrameworkElement? _attachedElement;

        #endregion

        #region Override

        protected override void OnAttached()
        {
            this._attachedElement = AssociatedObject;
            this._attachedElement.SizeChanged += this.AttachedElementSizeChanged;
            this._attachedElement.IsVisibleChanged += this.AttachedElementIsVisibleChanged;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Layout size changes update the reported height.
        /// </summary>
        private void AttachedElementSizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.UpdateHeight();
        }

        /// <summary>
        /// Visibility changes also update it, because a collapsed element reports an ActualHeight
        /// of 0 and becoming visible again may not by itself bring a fresh report.
        /// </summary>
        private void AttachedElementIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            this.UpdateHeight();
        }

        #endregion

        private void UpdateHeight()
        {
            this.ElementHeight = this._attachedElement!.ActualHeight;
        }

        #region Dependency Properties

        /// <summary>
        /// Meant to be bound OneWayToSource, or read by the view model. It holds 0.0 until the
        /// first size or visibility change.
        /// </summary>
        public double ElementHeight
        {
            get { return (double)GetValue(ElementHeightProperty); }
            set { SetValue(ElementHeightProperty, value); }
        }

        public static readonly DependencyProperty ElementHeightProperty =
            DependencyProperty.Register("ElementHeight", typeof(double), typeof(ElementHeightReporter),
                new PropertyMetadata(0.0));

        #endregion
    }
}
