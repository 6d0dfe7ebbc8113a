using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Xaml.Behaviors;

namespace Zoom.AttachedBehaviors
{
    /// <summary>
    /// Shows the full text as a tooltip only while the TextBlock is too narrow to display it,
    /// re-checking on size changes and whenever TextToWatch changes.
    /// </summary>
    public class TextBlockTooltipWhenTrimmedBehavior : Behavior<TextBlock>
    {
        /// <inheritdoc />
        protected override void OnAttached()
        {
            // Only a size change triggers a re-check from the control itself; a text change that
            // leaves the size unchanged needs TextToWatch bound.
            AssociatedObject.SizeChanged += TextBlock_SizeChanged;
        }

        private void TextBlock_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            SetOrClearTooltip();
        }

        private void SetOrClearTooltip()
        {
            // The dependency property callback can fire before the behavior is attached, when
            // there is no TextBlock yet.
            if (AssociatedObject == null)
            {
                return;
            }

            // Set the available size to infinity, to trigger size calculations and get actual desired size
            AssociatedObject.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity)); // Size must be measured first, to calculate 'DesiredSize'
            // ActualWidth is the width laid out, and DesiredSize.Width after an unbounded Measure
            // is the width the whole text needs; a smaller ActualWidth means the text is cut off.
            if (AssociatedObject.ActualWidth < AssociatedObject.DesiredSize.Width)
            {
                // Once set, the tooltip remains alive and will be re-used if another tooltip is set.
                ToolTip newTooltip = new ToolTip
                {
                    Content = new TextBlock
                    {
                        Text = AssociatedObject.Text,
                        TextWrapping = TextWrapping.Wrap,
                        Foreground = Brushes.Black
                    },

                    // Customized tooltip should grow automatically upto a configured max-width, then wrap-text if needed.
                    MaxWidth = 300,
                };
                // A new tooltip is built on each check so its text matches the current
                // TextBlock.Text.
                ToolTipService.SetToolTip(AssociatedObject, newTooltip);
            }
            else
            {
                // Clear Tooltip
                ToolTipService.SetToolTip(AssociatedObject, null);
            }
        }

        public static readonly DependencyProperty TextToWatchProperty =
            DependencyProperty.Register(nameof(TextToWatch), typeof(string),
                typeof(TextBlockTooltipWhenTrimmedBehavior),
                new PropertyMetadata(null, OnTextToWatchChanged));

        /// <summary>
        /// Static because WPF property-changed callbacks are static; the sender is the behavior
        /// instance that owns the property.
        /// </summary>
        private static void OnTextToWatchChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Re-evaluate 'tooltip' physical size, when 'TextToWatch' property is updated
            TextBlockTooltipWhenTrimmedBehavior behavior = (TextBlockTooltipWhenTrimmedBehavior)sender;
            behavior.SetOrClearTooltip();
        }

        /// <summary>
        /// Bab Binding convention is set-get, so the behavior won't get any updates on a 'get' binding (eg. TrimBehavior.HideHintWhenTrimmedText={Binding MyViewModel, Path=Text}).
        /// The text is already bound to TextBlock.Text, so instead:
        /// Use SetBinding to bind item's text to this propery (eg. attachBehavior:TextBlockTooltipWhenTrimmedBehavior.TextToWatch=""{Binding Path=Text, Mode=OneWay}").
        /// </summary>
        public string TextToWatch
        {
            get => (string)GetValue(TextToWatchProperty);
            set => SetValue(TextToWatchProperty, value);
        }
    }
}
