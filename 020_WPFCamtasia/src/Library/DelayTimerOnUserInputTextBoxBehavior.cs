/*
 * Delays pushing a TextBox's text to its binding source. The first text change starts a
 * DispatcherTimer of DelayTimeInMS (100 by default). When the timer ticks, the current text is
 * committed to the Text binding if it differs from the last committed text and passes validation,
 * and the timer is then discarded. Changes made while the timer is running do not restart it, so
 * the commit happens a fixed delay after the first edit, not after the last one.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;
using Microsoft.Xaml.Behaviors;

namespace WPFCamtasia.Library
{
    /// <summary>
    /// Extends the normal text box behavior by allowing us configure/set the delay time for update the source property.
    /// </summary>
    public class DelayTimerOnUserInputTextBoxBehavior : Behavior<TextBox>
    {
        #region Fields
        /// <summary>
        /// Read only when a timer is created, so changing it affects the next timer and not a
        /// running one.
        /// </summary>
        public static readonly DependencyProperty DelayTimeInMSProperty = DependencyProperty.Register(
            "DelayTimeInMS", typeof(int), typeof(DelayTimerOnUserInputTextBoxBehavior), new PropertyMetadata(100));

        /// <summary>
        /// Last text committed by a tick; it starts as null.
        /// </summary>
        private string _lastUsedText;
        /// <summary>
        /// Null when no commit is pending; a non-null value means a delay is already counting.
        /// </summary>
        private DispatcherTimer _UpdateTextTimer;

        #endregion
        /// <summary>
        /// Set/Get for specifying the time delay.
        /// </summary>
        public int DelayTimeInMS
        {
            get { return (int)GetValue(DelayTimeInMSProperty); }
            set { SetValue(DelayTimeInMSProperty, value); }
        }

        #region Overriden TextBox Behavior Methods

        protected override void OnAttached()
        {
            AssociatedObject.TextChanged += OnAttachedTextBoxTextChanged;
            base.OnAttached();

        }
        protected override void OnDetaching()
        {
            AssociatedObject.TextChanged -= OnAttachedTextBoxTextChanged;
            base.OnDetaching();
        }

        #endregion

        #region Private Methods

        private void OnAttachedTextBoxTextChanged(object sender, TextChangedEventArgs textChangedEventArgs)

        {
            StartTimer();
        }

        private void StartTimer()
        {
            // This guard keeps edits made during a pending delay from creating a second timer.
            if (_UpdateTextTimer == null)
            {
                _UpdateTextTimer = new DispatcherTimer();
                _UpdateTextTimer.Interval = TimeSpan.FromMilliseconds(DelayTimeInMS);
                _UpdateTextTimer.Tick += CommitTextBoxText;
                _UpdateTextTimer.Start();
            }
        }

        protected virtual void CommitTextBoxText(object sender, EventArgs e)
        {
            if (AssociatedObject == null)
            {
                return;
            }
            // Skips the commit when the text equals the last committed text.
            if (_lastUsedText == AssociatedObject.Text)
            {
                return;
            }

            _lastUsedText = AssociatedObject.Text;

            // update the binding source if there is no error in validation.
            BindingExpression bindingExpression = AssociatedObject.GetBindingExpression(TextBox.TextProperty);
            if (bindingExpression != null)
            {
                // With a validation error, the source is left alone and the box is refreshed from
                // the source value. Otherwise the typed text is written to the source.
                if (!bindingExpression.HasValidationError)
                {
                    bindingExpression.UpdateSource();
                }
                else
                {
                    bindingExpression.UpdateTarget();
                }
            }

            KillTimer();
        }

        /// <summary>
        /// Unhooking Tick and clearing the field lets the next text change start a fresh timer.
        /// </summary>
        private void KillTimer()
        {
            if (_UpdateTextTimer != null)
            {
                _UpdateTextTimer.Tick -= CommitTextBoxText;
                _UpdateTextTimer.Stop();
                _UpdateTextTimer = null;
            }

        }
        #endregion
    }

}
