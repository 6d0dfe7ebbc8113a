using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using WPFTimeline.ViewModel.MediaViewModel;
using WPFCommonFiles.DataTypes;
using NeverTranslateNS;
using System.Windows.Media.Imaging;
using MediaTypes = InteropDependencies.Media.MediaTypes;

namespace WPFTimeline.CustomPanels
{
    public class GroupThumbnailPanel : Panel
    {
        // DependencyProperty for adjusting spacing between thumbnails
        public static readonly DependencyProperty ThumbnailPaddingProperty =
            DependencyProperty.Register(nameof(ThumbnailPadding), typeof(double), typeof(GroupThumbnailPanel), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsMeasure));

        // DependencyProperty for controling how much padding within panel bounds
        public static readonly DependencyProperty PanelPaddingProperty =
            DependencyProperty.Register(nameof(PanelPadding), typeof(Thickness), typeof(GroupThumbnailPanel), new FrameworkPropertyMetadata(new Thickness(), FrameworkPropertyMetadataOptions.AffectsMeasure));

        // DependencyProperty for attached thumbnail property
        public static readonly DependencyProperty MediaThumbnailProperty =
            DependencyProperty.RegisterAttached(NeverTranslateClass.NeverTranslate("MediaThumbnail"), typeof(BitmapSource), typeof(GroupThumbnailPanel), new FrameworkPropertyMetadata(default(BitmapSource), FrameworkPropertyMetadataOptions.AffectsParentMeasure));

        // Property for ThumbnailPadding observable
        public double ThumbnailPadding
        {
            get { return (double)GetValue(ThumbnailPaddingProperty); }
            set { SetValue(ThumbnailPaddingProperty, value); }
        }

        // Property for PanelPadding observable
        public Thickness PanelPadding
        {
            get { return (Thickness)GetValue(PanelPaddingProperty); }
            set { SetValue(PanelPaddingProperty, value); }
        }

        // Attached DependencyProperty setter
        public static void SetMediaThumbnail(DependencyObject d, BitmapSource value)
        {
            d.SetValue(MediaThumbnailProperty, value);
        }

        /// <summary>
        /// Returns correct size of element within desired height and bounds
        /// </summary>
        private static Size SizeOfElement(double heightToFitIn, double finalAspectRatio, double maxHeight)
        {
            Size desiredSize = new Size();

            // Thumbnails are never taller than the first child's natural height. For example, a
            // 100 high slot, three children and ThumbnailPadding 4 leave 92. A 60x80 natural child
            // then gets 60 high and 80 wide.
            desiredSize.Height = Math.Min(heightToFitIn, maxHeight);
            desiredSize.Width = desiredSize.Height * finalAspectRatio;

            return desiredSize;
        }

        /// <summary>
        /// Override providing control over measurement of children
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            // With unbounded height the thumbnails size to 0x0, so the panel asks only for its
            // paddings.
            availableSize = double.IsInfinity(availableSize.Height) ? new Size(0, 0) : new Size(availableSize.Width, availableSize.Height);

            // need to measure all the children to determine aspect ratio
            foreach (FrameworkElement child in MediaChildren)
            {
                // The first pass measures at natural size, so the first child's DesiredSize gives
                // the aspect ratio and height cap used below.
                child.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            }

            // calculate total thumbnail padding size
            double paddingSize = TotalThumbnailPadding();

            // user's desired height, adjusting for padding in panel if added
            double heightToFillIn = Math.Max(availableSize.Height - paddingSize - PanelPadding.Bottom - PanelPadding.Top, 0);

            // determining max height of projected children
            double childrenMaxHeight = MaxHeightOfFirstChild();

            // find final size based on overall height and aspect ratio
            Size elementSize = SizeOfElement(heightToFillIn, AspectRatioOfFirstChild(), childrenMaxHeight);

            // measure all children in regards to size
            foreach (var child in MediaChildren)
            {
                child.Measure(elementSize);
            }

            // Each child is shifted by ThumbnailPadding on both axes, so the total padding is
            // added to both width and height.
            return new Size(elementSize.Width + paddingSize + PanelPadding.Left + PanelPadding.Right, elementSize.Height + paddingSize + PanelPadding.Top + PanelPadding.Bottom);
        }

        /// <summary>
        /// Overrise arranging elements within bounds
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            // calculate total thumbnail padding size
            double paddingSize = TotalThumbnailPadding();

            // user's desired height, adjusting for padding in panel if added
            double heightToFillIn = Math.Max(finalSize.Height - paddingSize - PanelPadding.Bottom - PanelPadding.Top, 0);

            // determining max height of children
            double childrenMaxHeight = MaxHeightOfFirstChild();

            // find proper size of each child
            Size elementSize = SizeOfElement(heightToFillIn, AspectRatioOfFirstChild(), childrenMaxHeight);

            // determine surface area of group panel
            double panelSize = elementSize.Height + paddingSize;

            // determine initial pixels in from top
            double paddingFromTop = Math.Max(finalSize.Height - panelSize, 0) / 2;

            // arrange children
            double childOffset = 0;
            // Centres the stack vertically within the final height.
            double childTotalOffset = paddingFromTop;

            // The materialised list gives a stable order for IndexOf.
            var listMediaChildren = MediaChildren.ToList();
            foreach (var child in listMediaChildren)
            {
                child.Arrange(new Rect(new Point(childOffset, childTotalOffset), elementSize));

                // Moves each following child diagonally. Its list position also becomes its
                // ZIndex, so later children draw on top.
                childOffset += ThumbnailPadding;
                childTotalOffset += ThumbnailPadding;

                // ensure proper layering via ZIndex
                SetZIndex(child, listMediaChildren.IndexOf(child));
            }

            return finalSize;
        }

        /// <summary>
        /// Override for layout clipping geometry
        /// </summary>
        /// <returns>Rectangle geometry of the layout slot size</returns>
        protected override Geometry GetLayoutClip(Size layoutSlotSize)
        {
            // Clips children that the offsets push past the slot bounds.
            return new RectangleGeometry(new Rect(0, 0, layoutSlotSize.Width, layoutSlotSize.Height));
        }

        /// <summary>
        /// Attempts to get media from children that is not null
        /// </summary>
        /// <returns>Returns a list of media(s) within children of thumbnail panel</returns>
        private IEnumerable<FrameworkElement> MediaChildren
        {
            get
            {
                // Every child must be a FrameworkElement, or Cast throws. Only children whose
                // DataContext is a MediaViewModel are considered.
                IEnumerable<FrameworkElement> candidateMedia = Children.Cast<FrameworkElement>().Where(x => x != null).Where(x => x.DataContext is MediaViewModel);

                List<MediaTypes> preferencesPassOne = new List<MediaTypes>() { MediaTypes.Image, MediaTypes.Text, MediaTypes.Cursor, MediaTypes.ScreenVideo, MediaTypes.Title, MediaTypes.Callout, MediaTypes.ExternalVideo };
                // Reverse<MediaTypes>() binds to LINQ's copying Reverse, not the void, in-place
                // List<T>.Reverse. After reversing, Image has index 6 and ExternalVideo 0, so the
                // descending sort puts Image first. Types not in the list get index -1 and sort
                // last. Ties go to the earliest StartTime, and only the first three are kept.
                var filteredMedia = candidateMedia.OrderByDescending(media => preferencesPassOne.Reverse<MediaTypes>().ToList().IndexOf(((MediaViewModel)media.DataContext).MediaType)).ThenBy(media => ((MediaViewModel)media.DataContext).MediaTimeDetails.StartTimeOnTrack).Take(3);

                List<MediaTypes> preferencesPassTwo = new List<MediaTypes>() { MediaTypes.ExternalVideo, MediaTypes.Title, MediaTypes.Cursor, MediaTypes.ScreenVideo, MediaTypes.Image, MediaTypes.Text, MediaTypes.Callout };
                // Reorders the chosen three for stacking. ExternalVideo comes first and Callout
                // last, and ties put the later StartTime first. The first element sits lowest in
                // the stack and also sets the size of every thumbnail.
                var retreivedMedia = filteredMedia.OrderByDescending(media => preferencesPassTwo.Reverse<MediaTypes>().ToList().IndexOf(((MediaViewModel)media.DataContext).MediaType)).ThenByDescending(media => ((MediaViewModel)media.DataContext).MediaTimeDetails.StartTimeOnTrack);

                // The query is deferred, so each use of MediaChildren re-sorts Children. Children
                // outside the chosen three are never measured or arranged here.
                return retreivedMedia;
            }
        }

        /// <summary>
        /// Finds first child and returns max height
        /// (Only checks for direct children)
        /// </summary>
        /// <returns>Max height of first child</returns>
        private double MaxHeightOfFirstChild()
        {
            FrameworkElement firstChild = MediaChildren.FirstOrDefault();
            // With no media children the height cap is 0, so the thumbnails size to 0x0.
            return firstChild?.DesiredSize.Height ?? 0;
        }

        /// <summary>
        /// Calculates total thumbnail padding in seperate method for cleaness
        /// </summary>
        /// <returns>The total thumbnail padding value</returns>
        private double TotalThumbnailPadding()
        {
            // For n children this is (n - 1) * ThumbnailPadding, e.g. 3 children at 4 give 8. No
            // children give 0.
            return Math.Max(MediaChildren.Count() - 1, 0) * ThumbnailPadding;
        }

        /// <summary>
        /// Takes all media panel children and determines aspect ratio of first child present
        /// </summary>
        /// <returns>Double of aspect ratio of first child</returns>
        private double AspectRatioOfFirstChild()
        {
            FrameworkElement firstChild = MediaChildren.FirstOrDefault();

            if (firstChild == null)
            {
                return 0.0;
            }

            // A zero-by-zero DesiredSize gives NaN, which becomes 0 and so a zero width.
            double aspectRatio = firstChild.DesiredSize.Width / firstChild.DesiredSize.Height;

            if (Double.IsNaN(aspectRatio))
            {
                return 0.0;
            }

            return aspectRatio;
        }
    }
}
