/*
 * Checks that the arrow options offered for several selected callouts are what their styles have
 * in common: shared stroke styles and line ends in a fixed order, nothing for an empty selection,
 * and a KeyNotFoundException when one style has no line-end entry at all.
 */
using System.Collections.Generic;
using CalloutStyle = InteropDependencies.Annotations.CalloutStyle;
using WPFCommonFiles.DataTypes;
using WPFPropertiesPanel.Annotations;
using Xunit;

namespace UnitTests.PropertiesPanel
{
    public class RemixLineOptionsTests
    {
        [Fact]
        public void ArrowSectionOffersOnlyWhatEverySelectedCalloutHas()
        {
            Assert.Equal(new[] { RemixCalloutStrokeStyle.Solid, RemixCalloutStrokeStyle.Dotted },
                RemixLineDataIntersectionResolver.GetAvailableRemixStrokeStyles(new List<CalloutStyle> { CalloutStyle.Bold, CalloutStyle.Abstract }));
            Assert.Equal(new[] { RemixLineEnds.Oval, RemixLineEnds.NoEnd, RemixLineEnds.VArrow, RemixLineEnds.LongArrow },
                RemixLineDataIntersectionResolver.GetAvailableRemixLineEnds(new List<CalloutStyle> { CalloutStyle.Line, CalloutStyle.Urban }));

            // Nothing selected offers nothing; a comic callout has strokes but no line ends.
            Assert.Empty(RemixLineDataIntersectionResolver.GetAvailableRemixStrokeStyles(new List<CalloutStyle>()));
            // The result is copied into a list only to count it; all three of the comic style's
            // strokes are offered when it is the only style chosen.
            Assert.Equal(3, new List<RemixCalloutStrokeStyle>(RemixLineDataIntersectionResolver.GetAvailableRemixStrokeStyles(new List<CalloutStyle> { CalloutStyle.Comic })).Count);
            // The comic style is missing from the line-end lookup, so a selection that includes it
            // throws rather than offering an empty list.
            Assert.Throws<KeyNotFoundException>(() => RemixLineDataIntersectionResolver.GetAvailableRemixLineEnds(new List<CalloutStyle> { CalloutStyle.Line, CalloutStyle.Comic }));
        }
    }
}
