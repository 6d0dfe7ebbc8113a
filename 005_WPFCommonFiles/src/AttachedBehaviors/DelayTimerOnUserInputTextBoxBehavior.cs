/*
 * Delays pushing a bound TextBox's Text to its source. The first text change starts a
 * DispatcherTimer of DelayTimeInMS (default 100), and its tick either updates the source or, if
 * the binding has a validation error, restores the target. Changes while the timer runs do not
 * restart it: with 100 ms, typing "a" at 0 ms and "b" at 40 ms commits "ab" at about 100 ms. Text
 * equal to the last committed text is not pushed again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Microsoft.Xaml.Behaviors;

namespace WPFCommonFiles.AttachedBehaviors
{
    public class DelayTimerOnUserInputTextBoxBehavior : Behavior<TextBox>
    {
        /// <summary>
        /// This is non-null while a commit is pending.
        /// </summary>
        private DispatcherTimer _UpdateTextTimer;
        public static readonly DependencyProperty DelayTimeInMSProperty = DependencyProperty.Register(
            "DelayTimeInMS", typeof(int), typeof(DelayTimerOnUserInputTextBoxBehavior), new PropertyMetadata(100));

        /// <summary>
        /// Holds the text last handled by a tick, so an unchanged text is not pushed twice.
        /// </summary>
        private string _lastUsedText;
        public int DelayTimeInMS
        {
            get => (int) GetValue(DelayTimeInMSProperty);
            set => SetValue(DelayTimeInMSProperty, value);
        }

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

        private void OnAttachedTextBoxTextChanged(object sender, TextChangedEventArgs textChangedEventArgs)
        {
            StartTimer();
        }

        private void StartTimer()
        {
            // A timer is already pending, and its tick will read the latest text.
            if (_UpdateTextTimer != null)
            {
                return;
            }

            // The interval is read when the timer is created, so a change to DelayTimeInMS applies
            // from the next timer onward.
            _UpdateTextTimer = new DispatcherTimer
            {
                Interval = TimeSpan.FromMilliseconds(DelayTimeInMS)
            };
            _UpdateTextTimer.Tick += CommitTextBoxText;
            _UpdateTextTimer.Start();
        }

        protected virtual void CommitTextBoxText(object sender, EventArgs e)
        {
            // The behavior may have been detached before the tick arrived.
            if (AssociatedObject is null)
            {
                return;
            }

            if (_lastUsedText == AssociatedObject.Text)
            {
                return;
            }

            _lastUsedText = AssociatedObject.Text;

            var bindingExpression = AssociatedObject.GetBindingExpression(TextBox.TextProperty);

            if (bindingExpression is not null)
            {
                if (!bindingExpression.HasValidationError)
                {
                    bindingExpression.UpdateSource();
                }
                else
                {
                    // Pulling the source value back replaces the invalid text shown in the box.
                    bindingExpression.UpdateTarget();
                }
            }
            // Stopping the timer lets the next text change start a fresh delay.
            KillTimer();
        }

        private void KillTimer()
        {
            if (_UpdateTextTimer is null)
            {
                return;
            }

            _UpdateTextTimer.Tick -= CommitTextBoxText;
            _UpdateTextTimer.Stop();
            _UpdateTextTimer = null;
        }
    }
}
