using System.Collections.Generic;
using System.Linq;
using InteropDependencies.Annotations;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles.DataTypes;
using CalloutStyle = InteropDependencies.Annotations.CalloutStyle;

namespace WPFPropertiesPanel.Annotations
{
    public static class RemixLineDataIntersectionResolver
    {
        /// <summary>
        /// Returns the stroke styles that every selected style offers. An empty selection gives an
        /// empty list, and a style with no entry throws KeyNotFoundException.
        /// </summary>
        public static IEnumerable<RemixCalloutStrokeStyle> GetAvailableRemixStrokeStyles(List<CalloutStyle> styles)
        {
            IEnumerable<RemixCalloutStrokeStyle> intersectedStyles = new List<RemixCalloutStrokeStyle>();

            if (styles.Count != 0)
            {
                // To find the intersection of all the styles, we will start by initializing the intersected styles to all the styles of the first style type
                intersectedStyles = RemixLineData.StrokeStyles[styles.First()];
            }

            foreach (CalloutStyle style in styles)
            {
                // The first style intersects with itself, which does no harm. Intersect also
                // removes duplicates and keeps the order of the first style's list. For example,
                // Bold with Abstract gives Solid, Dotted.
                intersectedStyles = new List<RemixCalloutStrokeStyle>(intersectedStyles.Intersect(RemixLineData.StrokeStyles[style]));
            }

            return intersectedStyles;
        }

        /// <summary>
        /// Same intersection for line ends. For example, Line with Urban gives Oval, NoEnd, VArrow,
        /// LongArrow. A selection that includes Comic throws KeyNotFoundException.
        /// </summary>
        public static IEnumerable<RemixLineEnds> GetAvailableRemixLineEnds(List<CalloutStyle> styles)
        {
            IEnumerable<RemixLineEnds> intersectedEnds = new List<RemixLineEnds>();

            if (styles.Count != 0)
            {
                // To find the intersection of all the ends, we will start by initializing the intersected ends to all the ends of the first style type
                intersectedEnds = RemixLineData.LineEnds[styles.First()];
            }

            foreach (CalloutStyle style in styles)
            {
                intersectedEnds = intersectedEnds.Intersect(RemixLineData.LineEnds[style]).ToList();
            }

            return intersectedEnds;
        }
    }
}
