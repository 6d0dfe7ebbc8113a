/*
 * Checks ProportionCalculator splitting a total over rows when one row's minimum overrides
 * proportional scaling.
 */
using System.Linq;
using WPFCamtasia;
using WPFCamtasia.AttachedBehaviors;
using Xunit;

namespace UnitTests.WPFCamtasia
{
    public class ProportionCalculatorTests
    {
        [Fact]
        public void ARowRaisedToItsMinimumLeavesTheOthersTheRestOfTheSpace()
        {
            // 110 over 30, 20 and 10 would scale the last row below its minimum of 60.
            var sizes = new ProportionCalculator().CalculateProportions(110,
                new[] { new Dimension(30, 0, false), new Dimension(20, 0, false), new Dimension(10, 60, false) });

            // Once the last row takes its 60, 50 remains, which is exactly the 30 and 20 the other
            // rows asked for, so they keep their sizes.
            Assert.Equal(new[] { 30, 20, 60 }, sizes.Select(d => d.CurrentSize));
        }
    }
}
