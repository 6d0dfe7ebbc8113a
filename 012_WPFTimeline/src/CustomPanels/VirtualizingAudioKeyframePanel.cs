/*
 * Lays out audio-level keyframe containers along a horizontal timeline and realizes only the
 * keyframes whose spans can reach the visible frame range. Measure finds that range from each view
 * model's KeyframeFrame and DurationOfPanel, and creates missing containers through the item
 * container generator. It sizes each child to stretch from its own pixel offset to the next
 * child's, then removes containers outside the range. Arrange places each child at its pixel
 * offset and clips the panel, padding the clip vertically.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using WPFTimeline.ViewModel.KeyframeViewModel;

namespace WPFTimeline.CustomPanels
{
    public class VirtualizingAudioKeyframePanel: VirtualizingKeyframePanel
	{
		/// <summary>
		/// Frame length of the visible window; because it affects measure, changing it recomputes
		/// which keyframes are realized.
		/// </summary>
		public static readonly DependencyProperty DurationOfPanelProperty =
			DependencyProperty.Register("DurationOfPanel", typeof(long), typeof(VirtualizingAudioKeyframePanel),
			                            new FrameworkPropertyMetadata((long)1, FrameworkPropertyMetadataOptions.AffectsMeasure));


		public long DurationOfPanel
		{
			get => (long) GetValue(DurationOfPanelProperty);
			set => SetValue(DurationOfPanelProperty, value);
		}

        protected override Size MeasureOverride(Size availableSize)
		{
			Size desiredSize = availableSize;

			// Unbounded height cannot be returned, so desired height starts at zero and grows to
			// the tallest child. Unbounded width gives zero, as in the base panel.
			if (double.IsPositiveInfinity(availableSize.Height)) desiredSize.Height = 0;
			if (double.IsPositiveInfinity(availableSize.Width)) desiredSize.Width = 0;

			this.GetVisibleRange(out int firstVisibleItemIndex, out int lastVisibleItemIndex);

			var children = InternalChildren;
			var generator = ItemContainerGenerator;
			var itemIndex = generator.GeneratorPositionFromIndex(firstVisibleItemIndex);
			// Offset 0 means the first visible item already has a container at child Index;
			// otherwise the nearest realized container sits at Index and new ones go right after
			// it.
			var uiIndex = (itemIndex.Offset == 0) ? itemIndex.Index : itemIndex.Index + 1;

			using (generator.StartAt(itemIndex, GeneratorDirection.Forward, true))
			{
				for (int i = firstVisibleItemIndex; i <= lastVisibleItemIndex; i++)
				{
					bool newlyRealized;

					if (generator.GenerateNext(out newlyRealized) is UIElement child)
					{
						if (newlyRealized)
						{
							if (uiIndex >= children.Count)
							{
								AddInternalChild(child);
							}
							else
							{
								this.InsertInternalChild(uiIndex, child);
							}

							generator.PrepareItemContainer(child);
						}
					}

					++uiIndex;
				}
			}

			foreach (UIElement child in Children)
			{
				// Width runs to the next child's offset, or to the available width for the last
				// child; e.g. offsets 100 and 250 give 150, and overlapping offsets clamp to zero,
				// then rise to MinWidth.
				int index = this.Children.IndexOf(child) + 1;
				double nextPosition = availableSize.Width;

				if (index < Children.Count)
				{
					nextPosition = GetKeyframeFramePixelOffset(Children[index]);
				}

				double width = nextPosition - GetKeyframeFramePixelOffset(child);

				width = Math.Max(width, 0.0);
				if (child is FrameworkElement element)
				{
					width = Math.Max(width, element.MinWidth);
				}

				child.Measure(new Size(width, availableSize.Height));
				desiredSize.Height = Math.Max(desiredSize.Height, child.DesiredSize.Height);
			}

			// Runs after generation so containers realized earlier but now outside the range are
			// dropped; with no items the range is 0 to -1 and every child is removed.
			this.CleanUpItems(firstVisibleItemIndex, lastVisibleItemIndex);

			return desiredSize;
		}

        /// <summary>
        /// Returns positions in the items collection and keeps the empty range 0 to -1 when there
        /// is no owner or no items.
        /// </summary>
        private void GetVisibleRange(out int firstVisibleItemIndex, out int lastVisibleItemIndex)
		{
			firstVisibleItemIndex = 0;
			lastVisibleItemIndex = -1;

			var itemsControl = ItemsControl.GetItemsOwner(this);

			if (itemsControl == null) return;

			if (!itemsControl.HasItems) return;

			// Starts at the last keyframe before frame 0, since its span still covers the start;
			// e.g. frames -10, 5, 20, 40 with duration 30 give -10 as first and 40 as last.
			var firstPotentiallyVisibleItemViewModel = itemsControl.Items.OfType<AudioLevelKeyframeViewModel>().OrderBy(x => x.KeyframeFrame).LastOrDefault(x => x.KeyframeFrame < 0);
			if (firstPotentiallyVisibleItemViewModel != null)
			{
				firstVisibleItemIndex = itemsControl.Items.IndexOf(firstPotentiallyVisibleItemViewModel);
			}

			// Ends at the first keyframe at or past the duration, or at the last item when none
			// reaches it.
			var lastPotentiallyVisibleItemViewModel =
				itemsControl.Items.OfType<AudioLevelKeyframeViewModel>().OrderBy(x => x.KeyframeFrame).FirstOrDefault(x => x.KeyframeFrame >= DurationOfPanel);

			lastVisibleItemIndex = lastPotentiallyVisibleItemViewModel == null
				                       ? itemsControl.Items.Count - 1
				                       : itemsControl.Items.IndexOf(lastPotentiallyVisibleItemViewModel);
		}

		#region VirtualizingStackPanel from source code
        
		#region Measure

        /// <summary>
        /// Walks children backwards so removing one does not shift the positions still to be
        /// checked.
        /// </summary>
        private void CleanUpItems(int minDesiredGenerated, int maxDesiredGenerated)
		{
			var children = InternalChildren;
			var generator = ItemContainerGenerator;

			for (int i = children.Count - 1; i >= 0; i--)
			{
				GeneratorPosition childGeneratorPos = new GeneratorPosition(i, 0);
				int itemIndex = generator.IndexFromGeneratorPosition(childGeneratorPos);
				if (itemIndex < minDesiredGenerated || itemIndex > maxDesiredGenerated)
				{
					generator.Remove(childGeneratorPos, 1);
					RemoveInternalChildRange(i, 1);
				}
			}
		}

        #endregion Measure

		 #region itemscontrol_which_aren't_scrolling

			/// <summary>
			/// Drops realized containers for removed, replaced or moved items; additions are not
			/// handled here, since measure generates containers for the visible range.
			/// </summary>
			protected override void OnItemsChanged(object sender, ItemsChangedEventArgs args)
			{
				switch (args.Action)
				{
					case NotifyCollectionChangedAction.Remove:
					case NotifyCollectionChangedAction.Replace:
					case NotifyCollectionChangedAction.Move:
						this.RemoveInternalChildRange(args.Position.Index, args.ItemUICount);
						break;
					default: break;
				}
			}

		#endregion itemscontrol_which_aren't_scrolling

        #region Arrage

        protected override Size ArrangeOverride(Size finalSize)
		{
			foreach (UIElement child in Children)
			{
				double offset = GetKeyframeFramePixelOffset(child);

				child.Arrange(new Rect(offset, 0, child.DesiredSize.Width, child.DesiredSize.Height));
			}

			// adjust this so that we can still view the forced trimmed start end frames
			this.Clip = new RectangleGeometry(new Rect(0, -ClipHeightPadding, finalSize.Width, finalSize.Height + ClipHeightPadding*2));

			return finalSize;
		}
        #endregion Arrange


		#endregion VirtualizingStackPanel from source code
    }
}
