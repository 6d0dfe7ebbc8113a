/*
 * Stacks children top to bottom when they all fit in the available height, and otherwise lays them
 * out left to right. MeasureOverride records which layout it chose in _orientation, and
 * ArrangeOverride reads that field, so arrange depends on the measure pass before it. In both
 * layouts children are placed one after another at their desired sizes, with no wrapping.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace WPFTimeline.CustomPanels;

public class VerticalToHorizontalPanel : Panel
{
    /// <summary>
    /// Set to Vertical at the start of every measure pass, and switched to Horizontal once the
    /// vertical stack overflows.
    /// </summary>
    private Orientation _orientation;

    /// <summary>
    /// Re-measures every non-null child with the full available size, sums the widths and keeps the
    /// tallest height. It does not set _orientation itself.
    /// </summary>
    public Size measureInHorizontalOrientation(Size availableSize)
    {
        var desiredSize = new Size();
        var horizontalSize = new Size(availableSize.Width, availableSize.Height);
        foreach (var child in Children.Cast<UIElement>()
                     .Where(delegate(UIElement? child) { return child != null; }))
        {
            child.Measure(horizontalSize);

            Size desiredChildSize = new(child.DesiredSize.Width, child.DesiredSize.Height);
            desiredSize.Width += desiredChildSize.Width;
            desiredSize.Height = Math.Max(desiredChildSize.Height, desiredSize.Height);
        }

        Size measured = new(0, 0)
        {
            Height = Math.Max(desiredSize.Height, 0),
            Width = desiredSize.Width + 0
        };

        return measured;
    }

    protected override Size MeasureOverride(Size availableSize)
    {
        var desiredSize = new Size();

        _orientation = Orientation.Vertical;
        var verticalSize = new Size(availableSize.Width, availableSize.Height);
        foreach (var child in Children.Cast<UIElement>()
                     .Where(delegate(UIElement? child) { return child != null; }))
        {
            child.Measure(verticalSize);


            Size desiredChildSize = new(child.DesiredSize.Width, child.DesiredSize.Height);

            // Checks the running height against the available height. With an available height of
            // 100 and children 40 tall, the third child brings the total to 120, which triggers
            // the horizontal measure and re-measures all children. An infinite available height
            // never switches.
            if (desiredSize.Height + desiredChildSize.Height > availableSize.Height)
            {
                _orientation = Orientation.Horizontal;
                return measureInHorizontalOrientation(availableSize);
            }

            desiredSize.Height += desiredChildSize.Height;
            desiredSize.Width = Math.Max(desiredChildSize.Width, desiredSize.Width);
        }

        Size measured = new(0, 0)
        {
            Width = Math.Max(desiredSize.Width, 0),
            Height = desiredSize.Height + 0
        };


        return measured;
    }

    protected override Size ArrangeOverride(Size finalSize)
    {
        double accumulative = 0;
        double stackedThickness = 0;
        foreach (var child in Children.Cast<UIElement>()
                     .Where(delegate(UIElement? child) { return child != null; }))
        {
            Size desiredChildSize = new(child.DesiredSize.Width, child.DesiredSize.Height);

            if (_orientation == Orientation.Horizontal)
            {
                // The cross size is a running maximum, so each child gets the largest height among
                // itself and the children before it. Heights of 20, 30 and 10 are arranged as 20,
                // 30 and 30.
                stackedThickness = Math.Max(desiredChildSize.Height, stackedThickness);
                child.Arrange(new Rect(accumulative, 0, desiredChildSize.Width, stackedThickness));
                accumulative += desiredChildSize.Width;
            }
            else
            {
                stackedThickness = Math.Max(desiredChildSize.Width, stackedThickness);
                child.Arrange(new Rect(0, accumulative, stackedThickness, desiredChildSize.Height));
                accumulative += desiredChildSize.Height;
            }
        }

        // Reports the full final size, however much of it the children used.
        return finalSize;
    }
}
