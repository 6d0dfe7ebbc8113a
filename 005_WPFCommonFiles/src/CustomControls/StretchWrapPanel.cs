/*
 * Lays out children left to right in rows, wrapping when the next child plus horizontal spacing
 * would pass the panel width, then widens each child in a row by an equal share of that row's
 * leftover width. MeasureOverride measures every child at infinite size and adds up the rows to
 * report the size it needs. ArrangeOverride repeats the wrapping test on the same DesiredSize
 * values and passes each finished row to ArrangeRow. Changing the wrap rule in one pass but not
 * the other makes the measured height disagree with the arranged rows.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace WPFCommonFiles.CustomControls;

///
/// Orders the elements and stretches them to fill the available space.
/// Will respect minimum and maximum sizes so it won't stretch elements past
/// the point where it makes sense.
///
public class StretchWrapPanel : Panel
{
    public static readonly DependencyProperty VerticalSpacingProperty =
        DependencyProperty.Register(
            NeverTranslateNS.NeverTranslateClass.NeverTranslate("VerticalSpacing"),
            typeof(double),
            typeof(StretchWrapPanel),
            new PropertyMetadata(0.0, SpacingChanged)
        );

    public double VerticalSpacing
    {
        get => (double)GetValue(VerticalSpacingProperty);
        set => SetValue(VerticalSpacingProperty, value);
    }

    public static readonly DependencyProperty HorizontalSpacingProperty =
        DependencyProperty.Register(
            NeverTranslateNS.NeverTranslateClass.NeverTranslate("HorizontalSpacing"),
            typeof(double),
            typeof(StretchWrapPanel),
            new PropertyMetadata(0.0, SpacingChanged)
        );

    public double HorizontalSpacing
    {
        get => (double)GetValue(HorizontalSpacingProperty);
        set => SetValue(HorizontalSpacingProperty, value);
    }

    private static void SpacingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        StretchWrapPanel panel = d as StretchWrapPanel;
        panel?.InvalidateVisual();
    }

    protected override Size MeasureOverride(Size availableSize)
    {
        bool hasInfiniteWidth = double.IsInfinity(availableSize.Width);
        double availableWidth = availableSize.Width;
        double x = 0;
        double y = 0;
        double rowHeight = 0;
        double maxWidth = 0;

        foreach (UIElement child in InternalChildren)
        {
            // Children are measured unconstrained, so DesiredSize is each child's natural size,
            // and ArrangeRow later adds the stretch on top of it.
            child.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            double childWidth = child.DesiredSize.Width;
            double childHeight = child.DesiredSize.Height;

            // A row breaks only when the width is finite and the row already holds a child, so a
            // child wider than the panel still gets a row to itself; for example, at width 100
            // with spacing 10, x 60 and a child of 40, 60+10+40=110 exceeds 100 and a new row
            // starts.
            if (!hasInfiniteWidth && x > 0 && x + HorizontalSpacing + childWidth > availableWidth)
            {
                y += rowHeight + VerticalSpacing;
                x = 0;
                rowHeight = 0;
            }

            // Spacing goes only between children, never before the first child of a row.
            if (x > 0) x += HorizontalSpacing;
            x += childWidth;

            rowHeight = Math.Max(rowHeight, childHeight);
            maxWidth = Math.Max(maxWidth, x);
        }

        // The loop never adds the last row's height, so it is added here; with no children y stays
        // 0.
        if (x > 0) y += rowHeight;

        // A finite width caps the result, while an infinite width reports the widest row.
        return new Size(hasInfiniteWidth ? maxWidth : Math.Min(maxWidth, availableWidth), y);
    }

    protected override Size ArrangeOverride(Size finalSize)
    {
        double maxWidth = finalSize.Width;
        double x = 0;
        double y = 0;
        double rowHeight = 0;
        int rowStart = 0;

        for (int i = 0; i < InternalChildren.Count; i++)
        {
            UIElement child = InternalChildren[i];
            double childWidth = child.DesiredSize.Width;
            double childHeight = child.DesiredSize.Height;

            // This is the same test as in MeasureOverride but without the infinite-width guard,
            // and it compares against finalSize.Width.
            if (x > 0 && x + HorizontalSpacing + childWidth > maxWidth)
            {
                // The row closed here spans rowStart to i-1, and child i opens the next row.
                ArrangeRow(rowStart, i - 1, y, rowHeight, maxWidth);
                y += rowHeight + VerticalSpacing;
                x = 0;
                rowHeight = 0;
                rowStart = i;
            }

            if (x > 0) x += HorizontalSpacing;
            x += childWidth;
            rowHeight = Math.Max(rowHeight, childHeight);
        }

        // This arranges the last row, which is still open; the condition is false only when there
        // are no children.
        if (rowStart < InternalChildren.Count)
        {
            ArrangeRow(rowStart, InternalChildren.Count - 1, y, rowHeight, maxWidth);
            y += rowHeight;
        }

        // The full final width is returned because rows are stretched to fill it.
        return new Size(finalSize.Width, y);
    }

    private void ArrangeRow(int start, int end, double y, double rowHeight, double availableWidth)
    {
        double rowWidth = 0;
        int count = end - start + 1;
        for (int i = start; i <= end; i++)
        {
            rowWidth += InternalChildren[i].DesiredSize.Width;
        }

        double totalSpacing = ( count - 1 ) * HorizontalSpacing;
        // For example, at width 100 with children of 30 and 20 and spacing 10, the extra space is
        // 100-50-10=40, so each child gets 20 and the widths become 50 and 40.
        double totalExtraSpace = availableWidth - rowWidth - totalSpacing;
        //Even share of extra space goes to each child.
        double extraSpacePerChild = count > 0 ? totalExtraSpace / count : 0;

        double x = 0;
        for (int i = start; i <= end; i++)
        {
            UIElement child = InternalChildren[i];
            if (i > start) x += HorizontalSpacing;
            double childWidth = child.DesiredSize.Width + extraSpacePerChild;
            // Every child gets the full row height, not its own desired height.
            child.Arrange(new Rect(x, y, childWidth, rowHeight));
            x += childWidth;
        }
    }
}
