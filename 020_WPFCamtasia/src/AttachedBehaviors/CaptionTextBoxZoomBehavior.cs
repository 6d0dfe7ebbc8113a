/*
 * Scales a caption RichTextBox, and an optional placeholder TextBlock, to the ratio between the
 * track width and the caption's unzoomed width. It also counter-scales the caret horizontally. The
 * zoom is the container width, converted through CaptionUIHelper, divided by
 * CSRLCaptionDimensions.Width. It is recomputed when the container resizes or the dimensions
 * change. The caret is reached through non-public members of the selection using reflection.
 * _shouldScaleCaret, tracked from focus, selection changes and Ctrl+I, decides whether the caret
 * gets the inverse scale or is left at 1 on italic text.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Xaml.Behaviors;
using WPFCamtasia.Helpers;
using NeverTranslateNS;

namespace WPFCamtasia.AttachedBehaviors
{
    internal class CaptionTextBoxZoomBehavior : Behavior<RichTextBox>
    {
        /// <summary>
        /// Defaults to 1 by 1. A width of 0 or less makes the zoom exactly 1.
        /// </summary>
        public static readonly DependencyProperty CSRLCaptionDimensionsProperty =
            DependencyProperty.Register("CSRLCaptionDimensions", typeof(Size), typeof(CaptionTextBoxZoomBehavior), new PropertyMetadata(new Size(1.0, 1.0), OnCSRLCaptionDimensionsChanged));

        public static readonly DependencyProperty TextBoxContainerProperty =
            DependencyProperty.Register("TextBoxContainer", typeof(FrameworkElement), typeof(CaptionTextBoxZoomBehavior));

        public static readonly DependencyProperty PlaceholderTextBlockProperty =
            DependencyProperty.Register("PlaceholderTextBlock", typeof(TextBlock), typeof(CaptionTextBoxZoomBehavior));

        /// <summary>
        /// True while the caret is not on italic text, meaning the caret should be counter-scaled.
        /// </summary>
        private bool _shouldScaleCaret = true;

        protected override void OnAttached()
        {
            // Read once at attach, so a container that is set later wires no handlers. OnDetaching
            // checks the same property before unsubscribing.
            if (TextBoxContainer != null)
            {
                TextBoxContainer.SizeChanged += RichTextBox_SizeChanged;
                AssociatedObject.GotFocus += RichTextBox_GotFocus;
                AssociatedObject.SelectionChanged += RichTextBox_SelectionChanged;
                AssociatedObject.PreviewKeyDown += RichTextBox_PreviewKeyDown;
            }
        }

        protected override void OnDetaching()
        {
            if (TextBoxContainer != null)
            {
                TextBoxContainer.SizeChanged -= RichTextBox_SizeChanged;
                AssociatedObject.GotFocus -= RichTextBox_GotFocus;
                AssociatedObject.SelectionChanged -= RichTextBox_SelectionChanged;
                AssociatedObject.PreviewKeyDown -= RichTextBox_PreviewKeyDown;
            }
        }

        private void RichTextBox_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateZoomLevel();
            // Runs after the zoom update, so the caret is scaled against the new LayoutTransform.
            RescaleCaret();
        }

        private void RichTextBox_GotFocus(object sender, System.EventArgs e)
        {
            _shouldScaleCaret = !CaretIsOnItalic;
            RescaleCaret();
        }

        private void RichTextBox_SelectionChanged(object sender, RoutedEventArgs e)
        {
            bool shouldScaleCaret = !CaretIsOnItalic;
            // Rescales only when the italic state actually changes, so plain caret moves do not
            // invoke the reflection path.
            if (shouldScaleCaret != _shouldScaleCaret)
            {
                _shouldScaleCaret = shouldScaleCaret;
                RescaleCaret();
            }
        }

        private void RichTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.I && (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                _shouldScaleCaret = !_shouldScaleCaret;
                RescaleCaret();
            }
        }

        private void UpdateZoomLevel()
        {
            // The box may have expanded to fill the container or it may be a fixed size.
            // In either case, we want the zoom to match how zoomed in the trackbackground.
            // Zoom = Width of text box / Width of caption with scaling but not zoom
            double TrackAreaWidth = CaptionUIHelper.WPFEditBoxWidthToCSRLWidth(TextBoxContainer.ActualWidth);
            // Clamped between 0.01 and 1. For example, a converted track width of 300 against a
            // caption width of 600 gives 0.5, a ratio of 2 is capped at 1, and a ratio of 0.001 is
            // raised to 0.01.
            double dZoom = CSRLCaptionDimensions.Width > 0 ? System.Math.Max(System.Math.Min(TrackAreaWidth / CSRLCaptionDimensions.Width, 1.0), 0.01) : 1.0;

            // Applies the same factor on both axes, so text keeps its proportions.
            AssociatedObject.LayoutTransform = new ScaleTransform(dZoom, dZoom);

            if (PlaceholderTextBlock != null)
            {
                PlaceholderTextBlock.LayoutTransform = new ScaleTransform(dZoom, dZoom);
            }
        }

        public Size CSRLCaptionDimensions
        {
            get => (Size)GetValue(CSRLCaptionDimensionsProperty);
            set => SetValue(CSRLCaptionDimensionsProperty, value);
        }

        static void OnCSRLCaptionDimensionsChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as CaptionTextBoxZoomBehavior)?.UpdateZoomLevel();
        }

        public FrameworkElement TextBoxContainer
        {
            get => (FrameworkElement)GetValue(TextBoxContainerProperty);
            set => SetValue(TextBoxContainerProperty, value);
        }

        public TextBlock PlaceholderTextBlock
        {
            get => (TextBlock)GetValue(PlaceholderTextBlockProperty);
            set => SetValue(PlaceholderTextBlockProperty, value);
        }

        /// <summary>
        /// False for a selection with mixed styles, because the returned value then equals neither
        /// style.
        /// </summary>
        public bool CaretIsOnItalic => AssociatedObject.Selection.GetPropertyValue(TextElement.FontStyleProperty).Equals(FontStyles.Italic);

        private void RescaleCaret()
        {
            // Rugly way to force an update of the caret position ... ugly because it depends on a method name
            // that was found using reflection!!!
            {
                // Refreshes the caret first, so the caret element read below reflects the current
                // position.
                AssociatedObject.Selection.GetType().GetMethod(NeverTranslateClass.NeverTranslate("System.Windows.Documents.ITextSelection.UpdateCaretAndHighlight"), BindingFlags.Instance | BindingFlags.NonPublic).Invoke(AssociatedObject.Selection, null);
            }

            // Rugly way to find the caret ... ugly because it depends on a property name that
            // was found using reflection!!!
            // ======= NeverTranslateWord =======
            object caretElement = AssociatedObject.Selection.GetType().GetProperty(NeverTranslateClass.NeverTranslate("CaretElement"), BindingFlags.Instance | BindingFlags.NonPublic).GetValue(AssociatedObject.Selection, null);
            // The caret element can be null, for example when there is no caret to show; no
            // transform is applied then.
            if (caretElement != null)
            {
                // Rugly way to find the CaretElement's inner CaretAdorner caret representation
                // ugly because it is depending on a field that was found using reflection!!!
                // ======= NeverTranslateWord =======
                UIElement caret = caretElement.GetType().GetField(NeverTranslateClass.NeverTranslate("_caretElement"), BindingFlags.Instance | BindingFlags.NonPublic).GetValue(caretElement) as UIElement;
                if (caret != null)
                {
                    double zoomFactor = 1.0;
                    if (_shouldScaleCaret)
                    {
                        // ScaleX of the layout transform is the zoom factor that UpdateZoomLevel
                        // computed.
                        zoomFactor = (AssociatedObject.LayoutTransform as ScaleTransform).ScaleX;
                    }
                    // Only X is inverted. At zoom 0.5 the caret gets a horizontal scale of 2,
                    // which cancels the layout shrink of its width while its height still follows
                    // the zoom. When the flag is off, the factor stays 1 and the caret is not
                    // counter-scaled.
                    caret.RenderTransform = new ScaleTransform(1.0 / zoomFactor, 1.0);
                }
            }
        }
    }
}
