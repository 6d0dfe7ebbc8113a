/*
 * Tracks the mouse over a RichTextBox and sizes an overlay shape and text block to cover the word
 * under the pointer, optionally keeping a popup tip open above it. Each mouse move finds the word
 * at the pointer, measures its rectangle and passes it, with the word's text, to
 * UpdateHighlightControls. That method moves both overlays through their margins and then opens,
 * hides or repositions the popup. An empty rectangle stands for no word: it collapses the overlays
 * and hides the popup, and it is sent when the pointer leaves, when no word is found and when
 * IsEnabled turns false. HighlightRectangle and HighlightTextBlock are used without null checks,
 * so both must be set before any of these paths runs.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Shapes;
using NeverTranslateNS;
using WPFCamtasia.Helpers;
using Microsoft.Xaml.Behaviors;

namespace WPFCamtasia.AttachedBehaviors
{
    internal class HighlightWordOnHoverBehavior : Behavior<RichTextBox>
    {
        public static readonly DependencyProperty HighlightRectangleProperty =
            DependencyProperty.Register("HighlightRectangle", typeof(Shape), typeof(HighlightWordOnHoverBehavior), new PropertyMetadata(null));

        public static readonly DependencyProperty HighlightTextBlockProperty =
            DependencyProperty.Register("HighlightTextBlock", typeof(TextBlock), typeof(HighlightWordOnHoverBehavior), new PropertyMetadata(null));

        /// <summary>
        /// Defaults to true, so highlighting is active as soon as the behavior attaches.
        /// </summary>
        public static readonly DependencyProperty IsEnabledProperty =
            DependencyProperty.Register("IsEnabled", typeof(bool), typeof(HighlightWordOnHoverBehavior), new PropertyMetadata(true, OnIsEnabledChanged));

        public static readonly DependencyProperty PopupTipProperty =
            DependencyProperty.Register("PopupTip", typeof(Popup), typeof(HighlightWordOnHoverBehavior), new PropertyMetadata(null));

        /// <summary>
        /// Defaults to true; turning it false hides the popup at once through the change callback.
        /// </summary>
        public static readonly DependencyProperty ShouldShowPopupTipProperty =
            DependencyProperty.Register("ShouldShowPopupTip", typeof(bool), typeof(HighlightWordOnHoverBehavior), new PropertyMetadata(true, OnShouldShowPopupTipChanged));

        protected override void OnAttached()
        {
            AssociatedObject.MouseMove += AssociatedObject_MouseMove;
            AssociatedObject.MouseLeave += AssociatedObject_MouseLeave;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.MouseMove -= AssociatedObject_MouseMove;
            AssociatedObject.MouseLeave -= AssociatedObject_MouseLeave;
        }

        public Shape HighlightRectangle
        {
            get => (Shape)GetValue(HighlightRectangleProperty);
            set => SetValue(HighlightRectangleProperty, value);
        }

        public TextBlock HighlightTextBlock
        {
            get => (TextBlock)GetValue(HighlightTextBlockProperty);
            set => SetValue(HighlightTextBlockProperty, value);
        }

        public bool IsEnabled
        {
            get => (bool)GetValue(IsEnabledProperty);
            set => SetValue(IsEnabledProperty, value);
        }

        /// <summary>
        /// This removes all rectangles if IsEnabled is ever false
        /// </summary>
        private static void OnIsEnabledChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var hoverBehavior = sender as HighlightWordOnHoverBehavior;
            if (hoverBehavior == null) return;

            var value = (bool) e.NewValue;
            if (!value)
            {
                // It's disabled, so collapse the rectangle
                hoverBehavior.UpdateHighlightControls(new Rect(0, 0, 0, 0), String.Empty);
            }

        }

        public Popup PopupTip
        {
            get => (Popup)GetValue(PopupTipProperty);
            set => SetValue(PopupTipProperty, value);
        }

        public bool ShouldShowPopupTip
        {
            get => (bool)GetValue(ShouldShowPopupTipProperty);
            set => SetValue(ShouldShowPopupTipProperty, value);
        }

        /// <summary>
        /// This hides the popup tip if ShouldShowPopupTip is ever false
        /// </summary>
        private static void OnShouldShowPopupTipChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var hoverBehavior = sender as HighlightWordOnHoverBehavior;
            if (hoverBehavior == null) return;

            var value = (bool)e.NewValue;
            if (!value)
            {
                // It's disabled, so hide the popup tip
                hoverBehavior.HidePopupTip();
            }
        }

        /// <summary>
        /// Handles highlighting the word at the mouse location
        /// </summary>
        private void AssociatedObject_MouseMove(object sender, MouseEventArgs e)
        {
            // While disabled, moves leave the overlays as they are; the change to false has
            // already collapsed them.
            if (!IsEnabled) return;

            var mouseLocation = e.GetPosition(AssociatedObject);

            // With snapToText false, GetPositionFromPoint returns null when the point is not over
            // a character, instead of the nearest position.
            var textPointer = AssociatedObject.GetPositionFromPoint(mouseLocation, false);
            var selectedWord = textPointer.WordRangeAt();

            // No word under the pointer, so the empty rectangle collapses the overlays and hides
            // the popup.
            if (selectedWord == null)
            {
                this.UpdateHighlightControls(new Rect(0, 0, 0, 0), string.Empty);
                return;
            }

            this.UpdateHighlightControls(WordRectangle(selectedWord), selectedWord.Text);
        }

        /// <summary>
        /// Handles removal of highlighted word when mouse leaves
        /// </summary>
        private void AssociatedObject_MouseLeave(object sender, MouseEventArgs e)
        {
            if (!IsEnabled) return;
            this.UpdateHighlightControls(new Rect(0, 0, 0, 0), string.Empty);
        }

        /// <summary>
        /// Adjusts the highlight rectangles to the given rect
        /// </summary>
        private void UpdateHighlightControls(Rect rect, string highlightText)
        {
            // The overlays are placed by setting Margin to the rectangle's top-left corner, which
            // is measured in RichTextBox coordinates.
            HighlightRectangle.Width = rect.Width;
            HighlightRectangle.Height = rect.Height;
            HighlightRectangle.Margin = new Thickness(rect.X, rect.Y, 0, 0);

            HighlightTextBlock.Width = rect.Width;
            HighlightTextBlock.Height = rect.Height;
            HighlightTextBlock.Margin = new Thickness(rect.X, rect.Y, 0, 0);
            // The text block repeats the word's text over the highlight; the empty string clears
            // it.
            HighlightTextBlock.Text = highlightText;

            // Every overlay update also updates the popup, so the popup follows the word as the
            // pointer moves.
            AdjustPopupTip(rect);
        }

        /// <summary>
        /// Determines the rectangle that encompasses a range of text
        /// </summary>
        private Rect WordRectangle(TextRange textRange)
        {
            // Start is measured looking forward and End looking backward, so each rect is the
            // outer edge of the word's first and last character.
            var leftRect = textRange.Start.GetCharacterRect(LogicalDirection.Forward);
            var rightRect = textRange.End.GetCharacterRect(LogicalDirection.Backward);

            // Different bottoms mean the word wraps onto another line. The walk then steps forward
            // one position at a time while the character bottom stays the same, so the rectangle
            // covers only the part of the word on the first line.
            if (leftRect.Bottom != rightRect.Bottom)
            {
                var currentPointer = textRange.Start;

                // Loop through until end is found or the text wraps
                rightRect = leftRect;
                do
                {
                    currentPointer = currentPointer.GetPositionAtOffset(1);
                    // A null pointer means the end of the content was reached, which also ends the
                    // walk.
                    if (currentPointer == null)
                        break;

                    var currentRect = currentPointer.GetCharacterRect(LogicalDirection.Backward);
                    if (currentRect.Bottom != leftRect.Bottom)
                        break;

                    rightRect = currentRect;
                }
                while (currentPointer != null);
            }

            var wordRect = leftRect;
            // Union joins both ends, and Inflate adds one unit on every side; a 40x16 word at
            // (10,20) becomes 42x18 at (9,19).
            wordRect.Union(rightRect);
            wordRect.Inflate(1, 1);

            return wordRect;
        }

        /// <summary>
        /// Adjusts the PopupTip to be a proper size and offset when placed above the highlighted rectangle
        /// </summary>
        private void AdjustPopupTip(Rect highlightRect)
        {
            // && binds tighter than ||, so this returns when there is no popup, or when the popup
            // is closed and tips are off. An open popup is still adjusted, and can therefore be
            // hidden, after ShouldShowPopupTip goes false.
            if (PopupTip == null || !PopupTip.IsOpen && !ShouldShowPopupTip)
                return;

            // The popup is hidden only when both width and height are non-positive, which the
            // empty no-word rectangle satisfies.
            if (highlightRect.Size.Width <= 0 && highlightRect.Size.Height <= 0)
                HidePopupTip();
            else
            {
                // The popup is opened first, then asked to recompute its placement against the
                // overlay that has just moved.
                ShowPopupTip();
                RepositionPopupTip();
            }
        }

        /// <summary>
        /// This invokes the Popup's non-public Reposition method to trigger a reposition of the PopupTip
        /// </summary>
        private void RepositionPopupTip()
        {
            if (PopupTip == null) return;

            // Popup.Reposition is not public, so it is invoked by name through reflection; if no
            // such member exists, InvokeMember throws MissingMethodException.
            typeof(Popup).InvokeMember(NeverTranslateClass.NeverTranslate("Reposition"),
                                       BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.InvokeMethod,
                                       null, PopupTip, null);
        }

        /// <summary>
        /// Method that can be called from view to show the popup tip
        /// </summary>
        public void ShowPopupTip() 
        {
            // Both show and hide do nothing when no popup is set.
            if (PopupTip == null) return;
            PopupTip.IsOpen = true;
        }

        /// <summary>
        /// Method that can be called from view to hide the popup tip
        /// </summary>
        public void HidePopupTip() 
        {
            if (PopupTip == null) return;
            PopupTip.IsOpen = false;
        }
    }
}
