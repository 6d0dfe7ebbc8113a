/*
 * Colours a RichTextBox's text around a character split index. With SplitIndex -1 all text uses
 * NormalTextBrush. Otherwise one side of the split is drawn at half alpha: normally the text after
 * it, but while the pointer is over SplitButton the text before it instead. Recolouring happens
 * when SplitIndex changes, when the text changes, and when the pointer enters or leaves the
 * button. The guard flag stops this behavior's own recolouring from being handled as a text
 * change.
 */
using Microsoft.Xaml.Behaviors;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using WPFCamtasia.FlowDocumentUtil;

namespace WPFCamtasia.AttachedBehaviors
{
    public class DimTextBasedOnSplitIndexBehavior : Behavior<FrameworkElement>
    {
        /// <summary>
        /// -1, the default, means there is no split and nothing is dimmed.
        /// </summary>
        public static readonly DependencyProperty SplitIndexProperty =
            DependencyProperty.Register(nameof(SplitIndex), typeof(int), typeof(DimTextBasedOnSplitIndexBehavior), new PropertyMetadata(-1, OnSplitIndexChanged));

        public static readonly DependencyProperty RichTextBoxProperty =
            DependencyProperty.Register(nameof(RichTextBox), typeof(RichTextBox), typeof(DimTextBasedOnSplitIndexBehavior), new PropertyMetadata(null));

        /// <summary>
        /// Its Color also supplies the dim colour, with the alpha replaced.
        /// </summary>
        public static readonly DependencyProperty NormalTextBrushProperty =
            DependencyProperty.Register(nameof(NormalTextBrush), typeof(SolidColorBrush), typeof(DimTextBasedOnSplitIndexBehavior),
                new PropertyMetadata(new SolidColorBrush(Colors.Black)));

        public static readonly DependencyProperty SplitButtonProperty =
            DependencyProperty.Register(nameof(SplitButton), typeof(Button), typeof(DimTextBasedOnSplitIndexBehavior), new PropertyMetadata(null));

        public int SplitIndex
        {
            get => (int)GetValue(SplitIndexProperty);
            set => SetValue(SplitIndexProperty, value);
        }

        /// <summary>
        /// Can fire before RichTextBox is set, in which case UpdateDimText returns without doing
        /// anything.
        /// </summary>
        private static void OnSplitIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as DimTextBasedOnSplitIndexBehavior)?.UpdateDimText();
        }

        public RichTextBox RichTextBox
        {
            get => (RichTextBox)GetValue(RichTextBoxProperty);
            set => SetValue(RichTextBoxProperty, value);
        }

        public SolidColorBrush NormalTextBrush
        {
            get => (SolidColorBrush)GetValue(NormalTextBrushProperty);
            set => SetValue(NormalTextBrushProperty, value);
        }

        public Button SplitButton
        {
            get => (Button)GetValue(SplitButtonProperty);
            set => SetValue(SplitButtonProperty, value);
        }

        /// <summary>
        /// True while the pointer is over SplitButton; it swaps which side of the split is dimmed.
        /// </summary>
        private bool _hoverOverSplit;
        private bool _isUpdatingRichText;

        // Handle RichTextBox events
        private void RichTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Early output so that when we update the RichTextBox 
            // we don't trigger an update to the dim text, which could lead towards a runaway feedback loop.
            if (_isUpdatingRichText) { return; }
            UpdateDimText();
        }

        /// <summary>
        /// RichTextBox and SplitButton are read only here, so they must be set before attaching for
        /// their events to be hooked.
        /// </summary>
        protected override void OnAttached()
        {
            if (RichTextBox != null)
            {
                RichTextBox.TextChanged += RichTextBox_TextChanged;
            }

            if (SplitButton != null)
            {
                SplitButton.MouseEnter += SplitButton_MouseEnter;
                SplitButton.MouseLeave += SplitButton_MouseLeave;
            }
        }

        protected override void OnDetaching()
        {
            if (RichTextBox != null)
            {
                RichTextBox.TextChanged -= RichTextBox_TextChanged;
            }

            if (SplitButton != null)
            {
                SplitButton.MouseEnter -= SplitButton_MouseEnter;
                SplitButton.MouseLeave -= SplitButton_MouseLeave;
            }
        }

        private void SplitButton_MouseEnter(object sender, MouseEventArgs e)
        {
            _hoverOverSplit = true;
            UpdateDimText();
        }

        private void SplitButton_MouseLeave(object sender, MouseEventArgs e)
        {
            _hoverOverSplit = false;
            UpdateDimText();
        }


        /// <summary>
        /// Sets the guard flag around the recolouring so that any TextChanged raised by it is
        /// ignored.
        /// </summary>
        private void UpdateDimText()
        {
            if (RichTextBox == null) { return; }
            _isUpdatingRichText = true;
            if (SplitIndex == -1)
            {
                // Update the document for all of the text (No Dim Text)
                TextRange fullDocTextRange = new TextRange(RichTextBox.Document.ContentStart, RichTextBox.Document.ContentEnd);
                fullDocTextRange.ApplyPropertyValue(TextElement.ForegroundProperty, NormalTextBrush);
            }
            else
            {
                // Define colors
                Color normalColor = NormalTextBrush.Color;
                // Replaces alpha rather than scaling it, so any normal colour ends up at 127 of
                // 255.
                normalColor.A = 0x7F; // ~50% transparency
                SolidColorBrush dimText = new SolidColorBrush(normalColor);

                TextRange lineTextRange;

                // Find start and end of text
                TextPointer docStart = RichTextBox.Document.ContentStart;
                // If the index gives no pointer, neither range is recoloured and the previous
                // colours stay.
                TextPointer splitCaretPosition = Util.FromCharIndex(RichTextBox.Document, SplitIndex);
                TextPointer docEnd = RichTextBox.Document.ContentEnd;

                // Apply brushes
                if (splitCaretPosition != null)
                {
                    // Doc start to split
                    lineTextRange = new TextRange(docStart, splitCaretPosition);
                    // Not hovering: the part before the split is normal. Hovering: that part is
                    // dimmed.
                    lineTextRange.ApplyPropertyValue(TextElement.ForegroundProperty, _hoverOverSplit ? dimText : NormalTextBrush);

                    // Split until the end
                    lineTextRange = new TextRange(splitCaretPosition, docEnd);
                    lineTextRange.ApplyPropertyValue(TextElement.ForegroundProperty, _hoverOverSplit ? NormalTextBrush : dimText);
                }
            }
            // Cleared so that later user edits update the dimming again.
            _isUpdatingRichText = false;
        }
    }
}
