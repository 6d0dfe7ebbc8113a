using System;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace WPFCommonFiles.CustomControls.Virtualization;

/// <summary>
/// Items panel that lays its items out in rows, left to right, wrapping when a row is full. Its
/// containers come from the owner's item container generator, so it can be an ItemsControl's panel.
/// </summary>
public class VirtualizingWrapPanel : VirtualizingPanel
{
    protected override Size MeasureOverride(Size availableSize)
    {
        // Touching InternalChildren first hooks the panel to its generator.
        UIElementCollection children = InternalChildren;
        IItemContainerGenerator generator = ItemContainerGenerator;
        ItemsControl owner = ItemsControl.GetItemsOwner(this);
        int itemCount = owner?.Items.Count ?? 0;

        if (itemCount > 0)
        {
            GeneratorPosition start = generator.GeneratorPositionFromIndex(0);
            using (generator.StartAt(start, GeneratorDirection.Forward, true))
            {
                for (int index = 0; index < itemCount; index++)
                {
                    UIElement child = generator.GenerateNext(out bool newlyRealized) as UIElement;
                    if (child == null)
                    {
                        break;
                    }

                    if (newlyRealized)
                    {
                        if (index >= children.Count)
                        {
                            AddInternalChild(child);
                        }
                        else
                        {
                            InsertInternalChild(index, child);
                        }

                        generator.PrepareItemContainer(child);
                    }
                }
            }
        }

        return LayOutRows(availableSize.Width, false);
    }

    protected override Size ArrangeOverride(Size finalSize)
    {
        LayOutRows(finalSize.Width, true);
        return finalSize;
    }

    /// <summary>
    /// Fills each row greedily; a row's first item never wraps, so an item wider than the panel
    /// gets a row of its own.
    /// </summary>
    private Size LayOutRows(double width, bool arrange)
    {
        double x = 0;
        double y = 0;
        double rowHeight = 0;
        double maxWidth = 0;

        foreach (UIElement child in InternalChildren)
        {
            if (!arrange)
            {
                child.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            }

            Size size = child.DesiredSize;
            if (x > 0 && x + size.Width > width)
            {
                y += rowHeight;
                x = 0;
                rowHeight = 0;
            }

            if (arrange)
            {
                child.Arrange(new Rect(x, y, size.Width, size.Height));
            }

            x += size.Width;
            rowHeight = Math.Max(rowHeight, size.Height);
            maxWidth = Math.Max(maxWidth, x);
        }

        return new Size(maxWidth, y + rowHeight);
    }

    protected override void OnItemsChanged(object sender, ItemsChangedEventArgs args)
    {
        switch (args.Action)
        {
            case NotifyCollectionChangedAction.Remove:
            case NotifyCollectionChangedAction.Replace:
            case NotifyCollectionChangedAction.Move:
                RemoveInternalChildRange(args.Position.Index, args.ItemUICount);
                break;
        }

        base.OnItemsChanged(sender, args);
    }

    protected override void BringIndexIntoView(int index)
    {
        if (index < 0 || index >= InternalChildren.Count)
        {
            throw new ArgumentOutOfRangeException(nameof(index));
        }

        (InternalChildren[index] as FrameworkElement)?.BringIntoView();
    }

    /// <summary>
    /// Scrolls the item at <paramref name="index"/> into view.
    /// </summary>
    public void BringIndexIntoViewPublic(int index)
    {
        BringIndexIntoView(index);
    }
}
