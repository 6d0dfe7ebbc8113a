/*
 * Lays out caption children in a row along a frame-based timeline, each starting at its attached
 * start frame times PixelsPerFrame. Each caption's width reaches to the start of the next caption
 * in start-frame order, and the last one reaches to the panel's width. MeasureOverride and
 * ArrangeOverride sort the children the same way and share the offset and width helpers, so a
 * caption gets the same slot width in both passes. The panel's height is the tallest measured
 * caption, and arrange clips the panel with extra room above and below.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using NeverTranslateNS;

namespace WPFTimeline.CustomPanels
{
    public class CaptionPanel : Panel
    {
        /// <summary>
        /// Vertical slack added above and below the clip in ArrangeOverride, so captions may draw
        /// this many pixels past the top and bottom edges; it is a plain property, so setting it
        /// does not invalidate layout by itself.
        /// </summary>
        public double ClipHeightPadding { get; set; }
        #region Dependency Properties
        /// <summary>
        /// Specifies how many pixels to draw for 1 frame. Larger numbers mean more zoomed in. Smaller numbers mean more zoomed out
        /// </summary>
        public static readonly DependencyProperty PixelsPerFrameProperty =
            DependencyProperty.Register(nameof(PixelsPerFrame), typeof(double), typeof(CaptionPanel), 
            new FrameworkPropertyMetadata(1.0, System.Windows.FrameworkPropertyMetadataOptions.AffectsMeasure));


        #endregion

        #region Attached Dependency Properties
        /// <summary>
        /// A child's start frame also sets the width of the caption before it, which is why a
        /// change invalidates the parent's measure and arrange as well as the child's arrange.
        /// </summary>
        public static readonly DependencyProperty CaptionStartFrameProperty = DependencyProperty.RegisterAttached(NeverTranslateClass.NeverTranslate("CaptionStartFrame"), typeof(long), typeof(CaptionPanel), new FrameworkPropertyMetadata(0L, System.Windows.FrameworkPropertyMetadataOptions.AffectsArrange | System.Windows.FrameworkPropertyMetadataOptions.AffectsParentMeasure | System.Windows.FrameworkPropertyMetadataOptions.AffectsParentArrange));
        #endregion
        #region CLR Properties
        public double PixelsPerFrame
        {
            get { return (double)GetValue(PixelsPerFrameProperty); }
            set { SetValue(PixelsPerFrameProperty, value); }
        }
        #endregion

        #region CLR Methods for Attached Properties
        public static void SetCaptionStartFrame(DependencyObject dependencyObject, long value)
        {
            dependencyObject.SetValue(CaptionStartFrameProperty, value);
        }

        protected static long GetCaptionStartFrame(DependencyObject element)
        {
            return (long)element.GetValue(CaptionStartFrameProperty);
        }
        #endregion
        #region CLR Methods
        protected double GetCaptionPixelOffset(UIElement element)
        {
            // Negative start frames are clamped to 0 before scaling; for example start frame 120
            // at 2.5 pixels per frame gives an offset of 300.
            return Math.Max(0, GetCaptionStartFrame(element)) * PixelsPerFrame;
        }

        protected double GetCaptionPixelWidth(UIElement element, UIElement? nextElement, Size availableSize)
        {
            double elementOffset = GetCaptionPixelOffset(element);
            // Offsets of 300 and 450 give a width of 150; the last caption instead runs to the
            // available width, which is infinite when measured with an unbounded width.
            double nextElementOffset = (nextElement == null) ? availableSize.Width : GetCaptionPixelOffset(nextElement);
            // Captions sharing a start frame, or a last caption starting past the available width,
            // get width 0 rather than a negative width.
            return Math.Max(nextElementOffset - elementOffset, 0.0);
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            // With an unbounded width the panel asks for no width and only reports height;
            // otherwise it claims the whole available width.
            Size desiredSize = Double.IsInfinity(availableSize.Width) ? new Size(0.0, 0.0) : new Size(availableSize.Width, 0.0);

            // OrderBy is a stable sort, so captions with equal start frames keep their order in
            // Children.
            List<UIElement> elementList = Children
                .Cast<UIElement>()
                .Where (element => element != null)
                .OrderBy(GetCaptionStartFrame)
                .ToList();

            foreach (UIElement element in elementList)
            {
                int index = elementList.IndexOf(element);
                UIElement? nextElement = (index + 1) < elementList.Count ? elementList[(index + 1)] : null;
                double width = GetCaptionPixelWidth(element, nextElement, availableSize);

                if (element is FrameworkElement fe)
                {
                    width = Math.Max(width, fe.MinWidth);
                }

                // Unbounded height lets each caption report its natural height, and the tallest
                // one becomes the panel's desired height.
                element.Measure(new Size(width, Double.PositiveInfinity));
                desiredSize.Height = Math.Max(desiredSize.Height, element.DesiredSize.Height);
            }

            return desiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            List<UIElement> elementList = Children
                .Cast<UIElement>()
                .Where(element => element != null)
                .OrderBy(GetCaptionStartFrame)
                .ToList();

            // Arrange the elements based on the start frame of the element
            foreach (UIElement element in elementList)
            {
                double x = GetCaptionPixelOffset(element);

                int index = elementList.IndexOf(element);
                UIElement? nextElement = (index + 1) < elementList.Count ? elementList[(index + 1)] : null;
                double width = GetCaptionPixelWidth(element, nextElement, finalSize);

                // Every caption is given the full panel height at the top edge, whatever height it
                // measured.
                element.Arrange(new Rect(x, 0.0, width, finalSize.Height));
            }

            // Create a clip for the panel. This makes sure that the elements don't extend beyond the bounds of the panel
            Clip = new RectangleGeometry(new Rect(0, -ClipHeightPadding, finalSize.Width, finalSize.Height + (ClipHeightPadding * 2)));

            return finalSize;
        }
        #endregion
    }
}
