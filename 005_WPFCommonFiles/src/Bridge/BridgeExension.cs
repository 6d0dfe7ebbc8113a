/*
 * Extension methods that turn a BridgeSize into layout numbers. GetSize returns fixed pixel sizes
 * for the large variants and a zero size for Normal or any unlisted value.
 */
using System;
using InteropDependencies.Bridge;
using System.Windows;

namespace WPFCommonFiles.Bridge
{
    public static class BridgeExension
    {
        public static Size GetSize(this BridgeSize bridgeSize)
        {
            switch (bridgeSize)
            {
                case BridgeSize.Normal:
                    return new Size(0 , 0);
                case BridgeSize.Large:
                    return new Size(1920, 1080);
                case BridgeSize.PortraitLarge:
                    return new Size(1080, 1920);
                case BridgeSize.SquareLarge:
                    return new Size(1080, 1080);
                default:
                    return new Size(0, 0);
            }
        }

        public static Int32 GetCategoryCollapseHeight(this BridgeSize bridgeSize)
        {
            // Portrait items are taller, so their collapsed category height is 174 rather than
            // 110.
            if (bridgeSize == BridgeSize.PortraitLarge)
            {
                return 174;
            }

            return 110;
        }
    }
}
