/*
 * Places a Button beside a caption RichTextBox so that it lines up vertically with the character
 * at SplitIndex, by setting the button's top margin. Repositioning runs in four cases: the
 * button's visibility changes, the bound RichTextBox resizes, TimeStampBlock changes, or
 * SplitIndex changes. Each pass takes the character rectangle found through Util.FromCharIndex and
 * translates its top-left into the coordinates of a visual ancestor of the button's parent. If
 * that position is above the time stamp block, it is pushed down below the block. A hidden button
 * is skipped and placed again once it becomes visible.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Microsoft.Xaml.Behaviors;
using WPFCamtasia.FlowDocumentUtil;
using WPFCommonControls.ExtensionMethods;

namespace WPFCamtasia.AttachedBehaviors
{
    internal class CaptionSplitButtonPositionBehavior : Behavior<Button>
    {
        /// <summary>
        /// Changing this moves the SizeChanged subscription from the old box to the new one, so
        /// only the current box's resizes trigger repositioning.
        /// </summary>
        public static readonly DependencyProperty RichTextBoxProperty =
            DependencyProperty.Register("RichTextBox", typeof(RichTextBox), typeof(CaptionSplitButtonPositionBehavior),
                new PropertyMetadata(null, OnRichTextBoxChanged));

        public static readonly DependencyProperty TimeStampBlockProperty =
            DependencyProperty.Register("TimeStampBlock", typeof(TextBlock), typeof(CaptionSplitButtonPositionBehavior),
                new PropertyMetadata(null, OnTimeStampBlockChanged));

        /// <summary>
        /// Defaults to -1 until a real index is bound.
        /// </summary>
        public static readonly DependencyProperty SplitIndexProperty =
            DependencyProperty.Register("SplitIndex", typeof(int), typeof(CaptionSplitButtonPositionBehavior),
                new PropertyMetadata(-1, OnSplitIndexChanged));

        /// <summary>
        /// Lifts the button this many units above the computed top. For example, a character top of
        /// 40 gives a top margin of 38.
        /// </summary>
        const double _buttonOffset = 2.0;

        protected override void OnAttached()
        {
            AssociatedObject.IsVisibleChanged += AssociatedObject_IsVisibleChanged;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.IsVisibleChanged -= AssociatedObject_IsVisibleChanged;
        }

        private void AssociatedObject_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            RepositionSplitButton();
        }

        public RichTextBox RichTextBox
        {
            get => (RichTextBox)GetValue(RichTextBoxProperty);
            set => SetValue(RichTextBoxProperty, value);
        }

        private static void OnRichTextBoxChanged(DependencyObject sender, DependencyPropertyChangedEventArgs eventArgs)
        {
            var behavior = (CaptionSplitButtonPositionBehavior)sender;

            // Pattern matching skips null on either side, so the first assignment only subscribes
            // and clearing the property only unsubscribes.
            if (eventArgs.OldValue is FrameworkElement oldTextBox)
            {
                oldTextBox.SizeChanged -= behavior.OnTextBoxSizeChanged;
            }

            if (eventArgs.NewValue is FrameworkElement newTextBox)
            {
                newTextBox.SizeChanged += behavior.OnTextBoxSizeChanged;
            }
        }

        private void OnTextBoxSizeChanged(object sender, SizeChangedEventArgs e)
        {
            RepositionSplitButton();
        }

        public TextBlock TimeStampBlock
        {
            get => (TextBlock)GetValue(TimeStampBlockProperty);
            set => SetValue(TimeStampBlockProperty, value);
        }

        private static void OnTimeStampBlockChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            (o as CaptionSplitButtonPositionBehavior)?.RepositionSplitButton();
        }

        public int SplitIndex
        {
            get => (int)GetValue(SplitIndexProperty);
            set => SetValue(SplitIndexProperty, value);
        }

        private static void OnSplitIndexChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            (o as CaptionSplitButtonPositionBehavior)?.RepositionSplitButton();
        }

        private double AdjustPositionForTimeStamp(double originalPosition)
        {
            if (TimeStampBlock == null) return originalPosition;

            // Height plus vertical margins gives the block's bottom edge in its own coordinates.
            // For example, a height of 16 with margins of 2 and 4 gives 22.
            double bottom = TimeStampBlock.ActualHeight + TimeStampBlock.Margin.Top + TimeStampBlock.Margin.Bottom;

            // Sometimes the time stamp block is rendered below the caption's rich text box.  When that
            // happens, the time stamp lower bound to which we compare the split button's position needs to
            // be calculated in different terms
            UIElement rootVisual = TimeStampBlock.Parent.FindVisualAncestor<UIElement>();

            if (rootVisual != null)
            {
                // Converts the bottom into the ancestor space the button uses. An infinite or NaN
                // result keeps the local value computed above.
                double tempBottom = TimeStampBlock.TranslatePoint(new Point(0.0, bottom), rootVisual).Y;
                if (!double.IsInfinity(tempBottom) && !double.IsNaN(tempBottom))
                    bottom = tempBottom;
            }

            // Clamps the position downward only. A position of 10 with a bottom of 22 becomes 22,
            // while 30 stays 30.
            return originalPosition < bottom ? bottom : originalPosition;
        }

        private void RepositionSplitButton()
        {
            // A collapsed or hidden button is not placed. The IsVisibleChanged handler calls this
            // again once the button shows.
            if (AssociatedObject.Visibility != Visibility.Visible) return;

            // When FromCharIndex returns null, the fallback point (-1, -1) is translated like a
            // real character location.
            Point location = Util.FromCharIndex(RichTextBox.Document, SplitIndex)?.GetCharacterRect(LogicalDirection.Forward).TopLeft ?? new Point(-1, -1);

            // Visuals in RichTextBox/TextView have offsets relative to the RichTextBox/TextView and to
            // each other, not the outer container. To get a value I can use for the Margin, I need to
            // translate it relative to a higher container or the window.
            UIElement rootVisual = AssociatedObject.Parent.FindVisualAncestor<UIElement>();

            // Without an ancestor there is no common coordinate space for the margin, so the
            // current margin is kept.
            if (rootVisual == null) return;

            // The character point is relative to the RichTextBox, so it is translated from the box
            // into the ancestor space. Only the Y value is used.
            double verticalPosition = RichTextBox.TranslatePoint(location, rootVisual).Y;

            // A non-finite translation leaves the button where it was, rather than giving it an
            // unusable margin.
            if (double.IsInfinity(verticalPosition) || double.IsNaN(verticalPosition)) return;

            verticalPosition = AdjustPositionForTimeStamp(verticalPosition);

            // Only the top margin is set. For example, a character at 40 below a time stamp bottom
            // of 22 gives a margin of 38.
            AssociatedObject.Margin = new Thickness(0, verticalPosition - _buttonOffset, 0, 0);
        }
    }
}
