/*
 * Turns an item width, a control width and an item count into row layout numbers. These are how
 * many whole items fit with a gap of at least 5 between them, the gap that spreads those items
 * across the full width, and the horizontal offset that brings a given index to the left edge.
 */
using System;

namespace WPFCamtasia.AssetService;

public class AssetScrollCalculator
{
    private readonly double _assetItemWidth;
    private readonly double _controlWidth;
    private readonly int _numberOfAssets;
    private const double MinimumGapBetweenEachAsset = 5;

    public AssetScrollCalculator(double assetItemWidth, double controlWidth, int numberOfAssets)
    {
        _assetItemWidth = assetItemWidth;
        _controlWidth = controlWidth;
        _numberOfAssets = numberOfAssets;
    }

    public double GetAssetItemWidth()
    {
        return _assetItemWidth;
    }

    public int GetNumOfWholeItemsCouldBeDisplayedAtOnce()
    {
        if (double.IsInfinity(_controlWidth))
        {
            return 1;
        }
        // Example: width 500 and item width 120 give 505 / 125 = 4.04, which is truncated to 4.
        return (int)((_controlWidth + MinimumGapBetweenEachAsset) / (_assetItemWidth + MinimumGapBetweenEachAsset));
    }

    public double GetSpaceBetweenItems()
    {
        if (double.IsInfinity(_controlWidth))
        {
            return MinimumGapBetweenEachAsset;
        }
        int whole = GetNumOfWholeItemsCouldBeDisplayedAtOnce();
        // Example: (500 - 4 * 120) / 3 = 6.67. When one or zero whole items fit, the divisor is 1,
        // so all leftover width becomes the gap.
        return (_controlWidth - (whole * _assetItemWidth)) / Math.Max(whole - 1, 1);
    }

    public double GetScrollOffsetForIndex(int index)
    {
        var assetItemWidth = GetAssetItemWidth();
        var space = GetSpaceBetweenItems();
        // Example: index 2 with item width 120 and gap 6.67 gives -2 * 126.67 = -253.33.
        return 0 - index * (assetItemWidth + space);
    }
}
