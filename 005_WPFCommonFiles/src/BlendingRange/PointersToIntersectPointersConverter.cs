/*
 * Turns a blending range's four pointers into the points of the curve to draw. When the shadow
 * ramp and the highlight ramp overlap, it swaps the two inner pointers for the single point where
 * the ramps cross. In all other cases it returns the same pointers. Each pointer is found by its
 * IsShadow and IsStartPointer flags. The conversion is one-way only.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using InteropDependencies.PropertiesPanel;

namespace WPFCommonFiles.BlendingRange
{
    public class PointersToIntersectPointersConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The bound value must be a List of pointers; any other type throws on this cast.
            var pointers = (List<IBlendingRangePointer>)value;
            // Each lookup returns the first match or null; these helpers read the captured
            // pointers list every time they are called.
            IBlendingRangePointer GetShadowStart() => pointers.FirstOrDefault(p => p.IsShadow && p.IsStartPointer);
            IBlendingRangePointer GetShadowEnd() => pointers.FirstOrDefault(p => p.IsShadow && !p.IsStartPointer);

            IBlendingRangePointer GetHighlightStart() => pointers.FirstOrDefault(p => !p.IsShadow && p.IsStartPointer);
            IBlendingRangePointer GetHighlightEnd() => pointers.FirstOrDefault(p => !p.IsShadow && !p.IsStartPointer);

            bool DoShadowAndHighlightIntersect()
            {
                IBlendingRangePointer shadowStart = GetShadowStart();
                IBlendingRangePointer shadowEnd = GetShadowEnd();
                IBlendingRangePointer highlightStart = GetHighlightStart();
                IBlendingRangePointer highlightEnd = GetHighlightEnd();

                // A lifted comparison with a null side is false, so a missing pointer counts as no
                // overlap. The ramps overlap when the highlight ramp starts left of the shadow end
                // and the shadow ramp starts left of the highlight end.
                if (highlightStart?.Brightness < shadowEnd?.Brightness && shadowStart?.Brightness < highlightEnd?.Brightness)
                {
                    return true;
                }

                return false;
            }

            IEnumerable<IBlendingRangePointer> GenerateNewPointersWithIntersect()
            {
                IBlendingRangePointer shadowStart = GetShadowStart();
                IBlendingRangePointer shadowEnd = GetShadowEnd();
                IBlendingRangePointer highlightStart = GetHighlightStart();
                IBlendingRangePointer highlightEnd = GetHighlightEnd();

                if (shadowStart is null || shadowEnd is null || highlightEnd is null || highlightStart is null)
                {
                    return pointers;
                }

                // The shadow ramp's rise in intensity is used again, negated, as the highlight
                // ramp's fall.
                double yDistance = shadowEnd.Intensity - shadowStart.Intensity;
                double shadowXDistance = shadowEnd.Brightness - shadowStart.Brightness;
                double highlightXDistance = highlightEnd.Brightness - highlightStart.Brightness;
                // A zero-width ramp is vertical, so it is marked with an infinite slope instead of
                // dividing by zero.
                double shadowSlope = shadowXDistance != 0 ? (yDistance / shadowXDistance) : double.PositiveInfinity;
                double highlightSlope = highlightXDistance != 0 ? (-yDistance / highlightXDistance) : double.PositiveInfinity;

                // With both ramps vertical there is no single crossing, so the input is returned
                // unchanged.
                if (shadowSlope == double.PositiveInfinity && highlightSlope == double.PositiveInfinity)
                {
                    return pointers;
                }

                // Solves y = slope * x + constant through each ramp's top point. A vertical ramp's
                // constant becomes infinite or NaN, so the crossing below uses the other ramp's
                // line.
                double shadowConstant = yDistance - shadowSlope * shadowEnd.Brightness;
                double highlightConstant = yDistance - highlightSlope * highlightStart.Brightness;
                shadowSlope = shadowSlope == double.PositiveInfinity ? 0.0 : shadowSlope;
                highlightSlope = highlightSlope == double.PositiveInfinity ? 0.0 : highlightSlope;

                // The crossing comes from solving the two line equations. Take shadow (20,0) to
                // (60,100) and highlight (40,100) to (80,0): the slopes are 2.5 and -2.5, and the
                // constants are -50 and 200. Then x = 250 / 5 = 50 and y = 2.5 * 50 - 50 = 75. A
                // vertical ramp instead fixes x at its own brightness.
                double intersectX = shadowXDistance == 0 ? shadowEnd.Brightness
                    : highlightXDistance == 0 ? highlightStart.Brightness
                    : (highlightConstant - shadowConstant) / (shadowSlope - highlightSlope);
                double intersectY = shadowXDistance == 0 ? highlightSlope * intersectX + highlightConstant
                    : shadowSlope * intersectX + shadowConstant;

                // The result has three points: shadow start, the crossing, and highlight end. The
                // two inner pointers are left out.
                return new List<IBlendingRangePointer>()
                {
                    shadowStart,
                    new DummyBlendingRangePointer(){ Brightness = intersectX, Intensity = intersectY},
                    highlightEnd
                };
            }

            // The caller always gets a new list, filled either from the input or from the computed
            // points.
            var returnList = new List<IBlendingRangePointer>();
            returnList.AddRange(pointers);

            if (DoShadowAndHighlightIntersect())
            {
                returnList.Clear();
                returnList.AddRange(GenerateNewPointersWithIntersect());
            }

            return returnList;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
