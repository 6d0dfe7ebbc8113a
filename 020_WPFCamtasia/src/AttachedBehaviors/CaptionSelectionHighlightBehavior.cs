/*
 * Keeps a RichTextBox subscribed to the RichTextSizeChanged event of whichever CaptionsFontManager
 * is bound to FontManager. On each event it reselects the current selection range. The
 * property-changed callback drives the subscription: it removes the handler from the manager held
 * in _fontManager and adds it to the new one, so at most one manager is subscribed at a time.
 * OnDetaching removes whatever subscription remains.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;
using WPFCamtasia.ViewModel;

namespace WPFCamtasia.AttachedBehaviors
{
    // If the ViewModel.CaptionsFontManager.RichTextSizeChanged event is fired when something is selected,
    // The highlight dissapears.  This behavior simulates a highlight loss/gain to make the highlight
    // re-appear.
    internal class CaptionSelectionHighlightBehavior : Behavior<RichTextBox>
    {
        public static readonly DependencyProperty FontManagerProperty = DependencyProperty.Register
        (
            "FontManager",
            typeof(CaptionsFontManager),
            typeof(CaptionSelectionHighlightBehavior),
            new PropertyMetadata(null, OnFontManagerChanged)
        );

        /// <summary>
        /// Holds the last FontManager value, so the handler can be removed from that exact instance
        /// when the property changes or the behavior detaches.
        /// </summary>
        CaptionsFontManager _fontManager;

        #region Behavior members
        protected override void OnAttached()
        {
            _fontManager = null;
        }

        protected override void OnDetaching()
        {
            UnsubscribeFontManager();
        }
        #endregion Behavior members

        private void UnsubscribeFontManager()
        {
            // Null before any manager is bound or after null is assigned; in that case there is
            // nothing to remove.
            if (_fontManager != null)
            {
                _fontManager.RichTextSizeChanged -= FontManager_RichTextSizeChanged;
            }
        }

        private void FontManager_RichTextSizeChanged(object sender, EventArgs e)
        {
            // Reselecting the same start and end positions changes neither the text nor the range.
            // It only causes the selection highlight to be applied again.
            AssociatedObject.Selection.Select(AssociatedObject.Selection.Start, AssociatedObject.Selection.End);
        }

        #region Dependency Properties
        public CaptionsFontManager FontManager
        {
            get => (CaptionsFontManager)GetValue(FontManagerProperty);
            set => SetValue(FontManagerProperty, value);
        }

        static void OnFontManagerChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as CaptionSelectionHighlightBehavior)?.OnFontManagerChanged((CaptionsFontManager)e.NewValue);
        }

        /// <summary>
        /// Public so the static callback can forward to it. Passing null drops the current
        /// subscription and leaves none.
        /// </summary>
        public void OnFontManagerChanged(CaptionsFontManager newManager)
        {
            UnsubscribeFontManager();

            _fontManager = newManager;
            if (_fontManager != null)
            {
                _fontManager.RichTextSizeChanged += FontManager_RichTextSizeChanged;
            }
        }
        #endregion Dependency Properties
    }
}
