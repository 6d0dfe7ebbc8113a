using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Threading;
using NeverTranslateNS;
using WPFCommonFiles;
using WPFCommonFiles.Interfaces;
using WPFTimeline.DataTypes;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.CustomPanels
{
    /// <summary>
    /// This is similar to a combination of an ItemsControl + StackPanel.
    /// This isn't really a panel as it doesn't stack the UI elements, rather it uses canvas logic on where to place
    /// the child UI controls.
    ///
    /// This is used to display a section of keyframes that don't have a duration (akin to points of particular data).
    /// Each keyframe is an actual UI element, which might include nested custom controls that it consists of.<br/>
    ///
    /// The source code for <see cref="StackPanel"/> and <see cref="VirtualizingStackPanel"/> can be difflined, this was originally
    /// forked off it.<br/>
    ///
    /// Whenever you see a "force unmaterialize", this is fudging the UI Element to be removed.<br/>
    ///
    /// This includes some custom logic for off screen/virtualized keyframes. The point of this is to speed up the total width we have 
    /// to measure and arrange. For example, if the entire timeline consists of 1000 keyframes, we don't want to measure and arrange all of them
    /// each time the view port is changed, as this will quickly become unusable and sluggish.<br/>
    ///
    /// Instead, the items on the left and right of view port are offscreen, and are force unmaterialized, allowing for much
    /// faster layout and measurement calculations. If the user pans within the view port, this causes the off screen/virtualized keyframes to be rematerialized/shown.<br/>
    /// 
    /// Note: this will break horribly if a UI element contains a media element. In our use case, no UI element will contain a media element.<br/>
    ///
    /// Throughout this class you might see the word "track", which references a row within a larger canvas as used in the timeline. Each
    /// keyframe lane has its own track that is scrolled horizontally with large virtualized offsets.<br/>
    /// </summary>
    [SuppressMessage("ReSharper", "InvalidXmlDocComment")]
    public class VirtualizingNonDurationKeyframePanel : VirtualizingKeyframePanel
    {
        /// <summary>
        /// One-shot debounce timer. Viewport changes start it, and its tick stops it and requests a
        /// single re-measure.
        /// </summary>
        private readonly DispatcherTimer _timer = new DispatcherTimer();

        /// <summary>
        /// AffectsMeasure is needed because GetVisibleRange uses this duration as the end cutoff.
        /// Changing it must rebuild the generated range.
        /// </summary>
        public static readonly DependencyProperty DurationOfPanelProperty = DependencyProperty.Register("DurationOfPanel", typeof(long), typeof(VirtualizingNonDurationKeyframePanel),
            new FrameworkPropertyMetadata(1L, FrameworkPropertyMetadataOptions.AffectsMeasure));

        /// <summary>
        /// A provider that gives us the information of virtualized info of the view port,
        /// including a buffer width to the left and right that we preemptively materialize.
        /// The IMedia is infinite to the left, determining our point of reference.
        /// It needs to be relative to some point of reference per media, so we can no longer determine a global visible start
        /// and end frame.
        /// </summary>
        public static readonly DependencyProperty ViewportInfoProviderProperty = DependencyProperty.Register("ViewportInfoProvider", typeof(IViewportInfoProvider),
            typeof(VirtualizingNonDurationKeyframePanel), new PropertyMetadata(null, OnUpdateViewportInfoProvider));

        /// <summary>
        /// Gets or sets the duration of the panel.
        /// </summary>
        public long DurationOfPanel
        {
            get => (long)GetValue(DurationOfPanelProperty);
            set => SetValue(DurationOfPanelProperty, value);
        }

        public IViewportInfoProvider ViewportInfoProvider
        {
            get => (IViewportInfoProvider)GetValue(ViewportInfoProviderProperty);
            set => SetValue(ViewportInfoProviderProperty, value);
        }

        public static readonly DependencyProperty MediaVMProperty = DependencyProperty.Register("MediaVM", typeof(IMediaViewModel),
            typeof(VirtualizingNonDurationKeyframePanel), new PropertyMetadata(null));

        /// <summary>
        /// Media needed to determine media-relative location
        /// </summary>
        public IMediaViewModel MediaVM
        {
            get => (IMediaViewModel)GetValue(MediaVMProperty);
            set => SetValue(MediaVMProperty, value);
        }

        /// <inheritdoc/>
        protected override Size MeasureOverride(Size availableSize)
        {
            // The panel accepts all of the available width. Only the height is narrowed to what
            // the children need.
            Size desiredSize = availableSize;
            // An unbounded height cannot be returned as a desired size. The panel starts at 0 and
            // grows to the tallest child.
            if (double.IsPositiveInfinity(availableSize.Height))
            {
                desiredSize.Height = 0;
            }

            //  determines index for first child to generate and the last child to generate.
            GetVisibleRange(out int minDesiredGenerated, out int maxDesiredGenerated);

            UIElementCollection children = InternalChildren;
            IItemContainerGenerator itemContainerGenerator = ItemContainerGenerator;

            // An Offset of 0 means the item at minDesiredGenerated already has a container at
            // child slot Index. A non-zero offset points past the realized child at Index, so new
            // children go into the next slot.
            GeneratorPosition startPos = itemContainerGenerator.GeneratorPositionFromIndex(minDesiredGenerated);
            int childIndex = (startPos.Offset == 0) ? startPos.Index : startPos.Index + 1;

            // do the layout.  Note that this can change "children.Count".
            using (itemContainerGenerator.StartAt(startPos, GeneratorDirection.Forward, true))
            {
                // Both ends are inclusive. Generation is sequential from startPos, so childIndex
                // moves forward together with itemIndex.
                for (int itemIndex = minDesiredGenerated; itemIndex <= maxDesiredGenerated; itemIndex++, childIndex++)
                {
                    UIElement child = itemContainerGenerator.GenerateNext(out bool newlyRealized) as UIElement;
                    if (child != null)
                    {
                        // Containers that are already realized are already in InternalChildren at
                        // this position. Only new ones are inserted and prepared.
                        if (newlyRealized)
                        {
                            // Note: can insert into internal children before adding
                            // to visual parent because we're still in the middle of a measure pass

                            if (childIndex >= children.Count)
                            {
                                AddInternalChild(child);
                            }
                            else
                            {
                                InsertInternalChild(childIndex, child);
                            }

                            // Prepare runs after the child is in the collection, so it already has
                            // its place in the panel when templates and bindings are applied.
                            itemContainerGenerator.PrepareItemContainer(child);
                        }
                    }
                }
            }

            // Each child may be measured only as wide as the gap to the next child's pixel offset.
            // The last child may extend to the panel's available width. For example, offsets 100
            // and 160 give the first child at most 60 wide.
            foreach (UIElement child in Children)
            {
                int indexAfterChild = Children.IndexOf(child) + 1;
                double nextItemPixelOffset = availableSize.Width;
                if (indexAfterChild < Children.Count)
                {
                    UIElement nextChild = Children[indexAfterChild];
                    nextItemPixelOffset = GetKeyframeFramePixelOffset(nextChild);
                }

                double maxAppropriateWidth = nextItemPixelOffset - GetKeyframeFramePixelOffset(child);
                // Children that overlap or are out of order would give a negative gap, so the
                // width is clamped to zero.
                maxAppropriateWidth = Math.Max(maxAppropriateWidth, 0);
                if (child is FrameworkElement frameworkElementContainer)
                {
                    // MinWidth takes priority over the gap, so closely spaced keyframes can still
                    // overlap instead of collapsing to nothing.
                    maxAppropriateWidth = Math.Max(maxAppropriateWidth, frameworkElementContainer.MinWidth);
                }

                child.Measure(new Size(maxAppropriateWidth, availableSize.Height));
                desiredSize.Height = Math.Max(desiredSize.Height, child.DesiredSize.Height);
            }

            // This runs after measuring, so containers that were generated this pass and are still
            // in range are kept. Everything outside the range is handed back to the generator.
            CleanUpItems(minDesiredGenerated, maxDesiredGenerated);
            return desiredSize;
        }

        private bool IsBeforeViewportStart(IVirtualizingKeyframe keyframe)
        {
            // Without a provider or media no keyframe counts as off screen, so nothing is trimmed
            // from the start.
            if (ViewportInfoProvider == null || MediaVM == null)
            {
                return false;
            }

            long mediaStartFrame = MediaVM.MediaTimeDetails.GlobalVisibleStartFrame;
            // The buffer moves the cutoff earlier, so keyframes just left of the viewport stay
            // materialized. For example, viewport start 1000 with a buffer of 200 keeps anything
            // at global frame 800 or later.
            long viewportStartFrame = ViewportInfoProvider.ViewportStartFrame - ViewportInfoProvider.VirtualBufferSizeInFrames;
            // The keyframe frame is relative to the media, so it is shifted by the media's global
            // start before it is compared.
            return mediaStartFrame + keyframe.KeyframeParametricFrame < viewportStartFrame;
        }
        private bool IsAfterViewportEnd(IVirtualizingKeyframe keyframe)
        {
            // As with the start check, a missing provider or media means no keyframe counts as
            // past the end.
            if (ViewportInfoProvider == null || MediaVM == null)
            {
                return false;
            }

            long mediaStartFrame = MediaVM.MediaTimeDetails.GlobalVisibleStartFrame;
            // The buffer extends the end cutoff to the right, mirroring the start check.
            long viewportEndFrame = ViewportInfoProvider.ViewportEndFrame + ViewportInfoProvider.VirtualBufferSizeInFrames;
            return mediaStartFrame + keyframe.KeyframeParametricFrame > viewportEndFrame;
        }

        /// <param name="firstVisibleItemIndex">
        /// The minimum index to generate, inclusive.<br/>
        /// This is updated when a keyframe is determined to be off screen, as we can skip over it for measurements.
        /// </param>
        /// <param name="lastVisibleItemIndex">
        /// The maximum index to generate, inclusive.<br/>
        /// This is updated when a keyframe is determined to be off screen, as we can skip over it
        /// for measurements.
        /// </param>
        private void GetVisibleRange(out int firstVisibleItemIndex, out int lastVisibleItemIndex)
        {
            // Defaults for the case with no owner or no items: the range 0..-1 is empty.
            firstVisibleItemIndex = 0;
            lastVisibleItemIndex = -1;

            ItemsControl itemsOwner = ItemsControl.GetItemsOwner(this);
            if (itemsOwner == null)
            {
                return;
            }

            if (!itemsOwner.HasItems)
            {
                return;
            }

            // Items that do not implement IVirtualizingKeyframe are skipped here. The exception
            // below is thrown only if none of them implement it.
            IEnumerable<IVirtualizingKeyframe> items = itemsOwner.Items.OfType<IVirtualizingKeyframe>();

            if (!items.Any())
            {
                throw new InvalidCastException(NeverTranslateClass.NeverTranslate("Items need to implement the IVirtualizingKeyframe interface."));
            }

            // The last keyframe before the start is kept as the first item, not excluded. This
            // keeps the keyframe that covers the viewport's left edge. The keyframes are sorted by
            // time, but the returned index is the item's position in the Items collection.
            IVirtualizingKeyframe lastKeyframeJustBeforeStart = items.OrderBy(x => (x.KeyframeParametricTime)).LastOrDefault(x => x.KeyframeParametricTime < 0 || IsBeforeViewportStart(x));
            if (lastKeyframeJustBeforeStart != null)
            {
                firstVisibleItemIndex = itemsOwner.Items.IndexOf(lastKeyframeJustBeforeStart);
            }
            // The first keyframe at or past the duration or viewport end is also included as the
            // last item, so the range runs one item beyond the end. If there is no such keyframe,
            // the range runs to the last item.
            IVirtualizingKeyframe firstKeyframeJustAfterEnd = items.OrderBy(x => (x.KeyframeParametricTime)).FirstOrDefault(x => x.KeyframeParametricTime >= DurationOfPanel || IsAfterViewportEnd(x));
            lastVisibleItemIndex = firstKeyframeJustAfterEnd == null ? itemsOwner.Items.Count - 1 : itemsOwner.Items.IndexOf(firstKeyframeJustAfterEnd);
        }

        private void CleanUpItems(int minDesiredGenerated, int maxDesiredGenerated)
        {
            UIElementCollection children = InternalChildren;
            IItemContainerGenerator itemContainerGenerator = ItemContainerGenerator;

            // The loop goes backwards because removing child i shifts every later index. Going
            // from the end keeps the indexes still to be visited valid.
            for (int i = children.Count - 1; i >= 0; i--)
            {
                // Offset 0 is the realized container at child slot i, which maps back to its item
                // index.
                var childGeneratorPos = new GeneratorPosition(i, 0);
                int itemIndex = itemContainerGenerator.IndexFromGeneratorPosition(childGeneratorPos);
                if (itemIndex < minDesiredGenerated || itemIndex > maxDesiredGenerated)
                {
                    // The generator is told first, so its bookkeeping is updated while position i
                    // still matches this child. Then the visual child is dropped.
                    itemContainerGenerator.Remove(childGeneratorPos, 1);
                    RemoveInternalChildRange(i, 1);
                }
            }
        }

        /// <summary>
        /// Called when the Items collection associated with the containing ItemsControl changes.
        /// After the base logic is executed, we remove the UI element.
        /// </summary>
        /// <param name="sender">The event source.</param>
        /// <param name="args">The event data.</param>
        protected override void OnItemsChanged(object sender, ItemsChangedEventArgs args)
        {
            // The base runs first, so the generator state is current before children are removed.
            base.OnItemsChanged(sender, args);

            switch (args.Action)
            {
            case NotifyCollectionChangedAction.Remove:
            case NotifyCollectionChangedAction.Replace:
            case NotifyCollectionChangedAction.Move:
                // Removed, replaced and moved items drop their containers right away. The next
                // measure pass regenerates whatever is still in range.
                RemoveInternalChildRange(args.Position.Index, args.ItemUICount);
                break;
            }
        }

        /// <inheritdoc/>
        protected override Size ArrangeOverride(Size finalSize)
        {
            var visualChildrenCustom = Children.Cast<UIElement>();

            // Sorted from right to left by offset, so the z-index given below stacks earlier
            // keyframes above later ones.
            List<UIElement> visualChildren = visualChildrenCustom
                .OrderByDescending(GetKeyframeFramePixelOffset)
                .ToList();

            // Counts up from 1 for keyframes that are not on top. Keyframes drawn on top get
            // Count, which is at least as high as any of these.
            int nonTopElements = 1;
            foreach (UIElement visualChild in visualChildren)
            {
                double keyframePixelStart = GetKeyframeFramePixelOffset(visualChild);

                // Shifts the child left of its anchor. Left puts the child's right edge on the
                // keyframe, Center centres it on the keyframe, and Right starts it at the
                // keyframe.
                var horizontalOffset = HorizontalOffset switch
                {
                    HorizontalOffsetting.Left => visualChild.DesiredSize.Width,
                    HorizontalOffsetting.Center => visualChild.DesiredSize.Width / 2,
                    HorizontalOffsetting.Right => 0.0,
                    _ => 0.0
                };

                if (GetDrawnOnTop(visualChild))
                {
                    Panel.SetZIndex(visualChild, visualChildren.Count);
                }
                else
                {
                    Panel.SetZIndex(visualChild, nonTopElements);
                    nonTopElements++;
                }

                // Children are placed at their keyframe's x position, like on a canvas, and always
                // at y 0.
                visualChild.Arrange(new Rect(keyframePixelStart - horizontalOffset, 0, visualChild.DesiredSize.Width, visualChild.DesiredSize.Height));
            }

            // The clip follows the panel width, but ClipHeightPadding extends it above and below
            // the panel so markers taller than the track are not cut off vertically.
            Clip = new RectangleGeometry(new Rect(0, -ClipHeightPadding, finalSize.Width, finalSize.Height + (ClipHeightPadding * 2)));
            return finalSize;
        }

        private static void OnUpdateViewportInfoProvider(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var panel = d as VirtualizingNonDurationKeyframePanel;
            panel?.UpdateViewportInfoProvider();
        }

        private void UpdateViewportInfoProvider()
        {
            if (ViewportInfoProvider != null)
            {
                // Weak handlers keep the provider and timer from holding this panel alive. Each
                // provider assignment adds another subscription.
                WeakEventManager<DispatcherTimer, EventArgs>.AddHandler(_timer, nameof(DispatcherTimer.Tick), OnTick);
                WeakEventManager<IViewportInfoProvider, ViewportInfoChangedEventArgs>.AddHandler(ViewportInfoProvider, nameof(IViewportInfoProvider.ViewportInfoChanged), OnViewportInfoChanged);
            }
        }

        private void OnTick(object sender, EventArgs e)
        {
            // The timer is stopped first, so each tick causes at most one invalidation.
            _timer.Stop();

            //  Invalidate layout, to force measure/layout.
            //  Used for virtualizing UI elements that are off screen to be the correct size.
            InvalidateMeasure();
        }

        private void OnViewportInfoChanged(object sender, ViewportInfoChangedEventArgs e)
        {
            if (!_timer.IsEnabled)
            {
                // A 300 ms debounce. While the timer is running, further viewport changes are
                // ignored, so rapid panning measures at most about three times a second.
                _timer.Interval = TimeSpan.FromMilliseconds(300);
                _timer.Start();
            }
        }

    }
}
