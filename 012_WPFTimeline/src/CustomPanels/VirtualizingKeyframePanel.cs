/*
 * Places keyframe children in one horizontal row, each at its frame number multiplied by
 * PixelsPerFrame. Measure sizes each child to its lead-in width, or its MinWidth if that is
 * larger, and makes the panel as tall as its tallest child. Arrange then shifts each child left by
 * all, half or none of its width, according to the panel's HorizontalOffset, and stretches it to
 * the panel's height. Changing a child's frame, lead-in or offset re-measures the panel, while
 * DrawnOnTop only re-arranges it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using WPFTimeline.DataTypes;

namespace WPFTimeline.CustomPanels
{
    public class VirtualizingKeyframePanel : VirtualizingPanel
    {

        /// <summary>
        /// Scale applied to every frame-based value; changing it re-runs measure, and it defaults
        /// to one pixel per frame.
        /// </summary>
        public static readonly DependencyProperty PixelsPerFrameProperty = DependencyProperty.Register(nameof(PixelsPerFrame), typeof(double), typeof(VirtualizingKeyframePanel), new FrameworkPropertyMetadata(1.0, FrameworkPropertyMetadataOptions.AffectsMeasure));
        /// <summary>
        /// Set on children, not the panel; AffectsParentMeasure makes a change on any child
        /// invalidate this panel's layout.
        /// </summary>
        public static readonly DependencyProperty KeyframeFrameProperty = DependencyProperty.RegisterAttached(NeverTranslateNS.NeverTranslateClass.NeverTranslate("KeyframeFrame"), typeof(long), typeof(VirtualizingKeyframePanel), new FrameworkPropertyMetadata(0L, FrameworkPropertyMetadataOptions.AffectsParentMeasure));
        /// <summary>
        /// Read through the panel's own HorizontalOffset property; the Right default leaves a
        /// child's left edge exactly on its frame.
        /// </summary>
        public static readonly DependencyProperty HorizontalOffsetProperty = DependencyProperty.RegisterAttached(NeverTranslateNS.NeverTranslateClass.NeverTranslate("HorizontalOffset"), typeof(HorizontalOffsetting), typeof(VirtualizingKeyframePanel), new FrameworkPropertyMetadata(HorizontalOffsetting.Right, FrameworkPropertyMetadataOptions.AffectsParentMeasure));
        public static readonly DependencyProperty LeadInDurationInFramesProperty = DependencyProperty.RegisterAttached(NeverTranslateNS.NeverTranslateClass.NeverTranslate("LeadInDurationInFrames"), typeof(long), typeof(VirtualizingKeyframePanel), new FrameworkPropertyMetadata(0L, FrameworkPropertyMetadataOptions.AffectsParentMeasure));
        public static readonly DependencyProperty DrawnOnTopProperty = DependencyProperty.RegisterAttached(NeverTranslateNS.NeverTranslateClass.NeverTranslate("DrawnOnTop"), typeof(bool), typeof(VirtualizingKeyframePanel), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsParentArrange));

        /// <summary>
        /// Plain CLR property, so changing it does not trigger a new arrange by itself; it only
        /// widens the clip vertically.
        /// </summary>
        public double ClipHeightPadding { get; set; }

        public double PixelsPerFrame
        {
            get { return (double)GetValue(PixelsPerFrameProperty); }
            set { SetValue(PixelsPerFrameProperty, value); }
        }

        public HorizontalOffsetting HorizontalOffset
        {
            get { return (HorizontalOffsetting)GetValue(HorizontalOffsetProperty); }
            set { SetValue(HorizontalOffsetProperty, value); }
        }

        public static void SetKeyframeFrame(DependencyObject dependencyObject, long value)
        {
            dependencyObject.SetValue(KeyframeFrameProperty, value);
        }

        /// <summary>
        /// For example, frame 30 at 2.5 pixels per frame gives an offset of 75.
        /// </summary>
        protected virtual double GetKeyframeFramePixelOffset(DependencyObject element)
        {
            return (((long)element.GetValue(KeyframeFrameProperty)) * PixelsPerFrame);
        }

        /// <summary>
        /// For example, a 10-frame lead-in at 4 pixels per frame gives a width of 40.
        /// </summary>
        protected double GetLeadInPixelWidth(DependencyObject element)
        {
            return (((long)element.GetValue(LeadInDurationInFramesProperty)) * PixelsPerFrame);

        }

        public static void SetDrawnOnTop(DependencyObject dependencyObject, bool value)
        {
            dependencyObject.SetValue(DrawnOnTopProperty, value);
        }
        protected static bool GetDrawnOnTop(DependencyObject element)
        {
            // Returns false for null instead of failing on GetValue.
            if (element == null) return false;
            return (bool)element.GetValue(DrawnOnTopProperty);
        }

        #region StackPanel Overriding
        protected override Size MeasureOverride(Size availableSize)
        {
            // An infinite available width is reported as 0, since a panel may not return infinity;
            // height starts at 0 and grows per child.
            Size finalSize = new Size(double.IsInfinity(availableSize.Width) ? 0 : availableSize.Width, 0);
            foreach (UIElement child in Children)
            {
                double childWidth = GetLeadInPixelWidth(child);
                // MinWidth keeps children with little or no lead-in from collapsing to zero width.
                if (child is FrameworkElement frameworkElement) childWidth = Math.Max(childWidth, frameworkElement.MinWidth);

                // Unbounded height lets each child report its natural height for the tallest-child
                // calculation.
                child.Measure(new Size(childWidth, double.PositiveInfinity));

                finalSize.Height = Math.Max(finalSize.Height, child.DesiredSize.Height);
            }
            return finalSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            foreach (UIElement child in Children)
            {
                double leftOffset = GetKeyframeFramePixelOffset(child);
                // Example: with Center, a 20-pixel-wide child at offset 75 is arranged starting at
                // 65.
                double horizontalOffset = HorizontalOffset switch
                {
                    HorizontalOffsetting.Left => child.DesiredSize.Width,
                    HorizontalOffsetting.Center => child.DesiredSize.Width / 2,
                    HorizontalOffsetting.Right => 0,
                    _ => 0,
                };

                // Width comes from the measure pass; height is stretched to the panel, not to the
                // child's own desired height.
                child.Arrange(new Rect(leftOffset - horizontalOffset, 0, child.DesiredSize.Width, finalSize.Height));
            }
            // Content may overhang ClipHeightPadding above and below, but anything left of 0 or
            // right of the panel's width is cut off.
            this.Clip = new RectangleGeometry(new Rect(0, -ClipHeightPadding, finalSize.Width, finalSize.Height + ClipHeightPadding * 2));
            return finalSize;
        }
        #endregion
    }
}
