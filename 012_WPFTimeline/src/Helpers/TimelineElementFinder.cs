/*
 * Finds TimelineVirtualizingMediaWrapper elements under a given visual by delegating to an
 * injected visual-tree helper. The second overload also passes a caller predicate on to that
 * helper.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using WPFCommonControls.Views;
using WPFTimeline.TimelineUI;

namespace WPFTimeline.Helpers;

public class TimelineElementFinder
{
    private readonly IVisualTree _visualTree;

    public TimelineElementFinder(IVisualTree visualTree)
    {
        _visualTree = visualTree ?? throw
                new ArgumentNullException(nameof(visualTree));
    }

    public IEnumerable<TimelineVirtualizingMediaWrapper>
            FindMediaElements(FrameworkElement timelineVisual)
    {
        return _visualTree.FindChildrenInVisualTree<TimelineVirtualizingMediaWrapper>(timelineVisual);
    }

    public IEnumerable<TimelineVirtualizingMediaWrapper>
            FindMediaElements(
                        FrameworkElement timelineVisual,
                        Func<DependencyObject,bool> predicate)
    {
        return _visualTree.FindChildrenInVisualTree<TimelineVirtualizingMediaWrapper>(
                timelineVisual, predicate);
    }
}
