using WPFCommonControls;
using WPFPropertiesPanel.Helpers;
using Xunit;

namespace UnitTests.PropertiesPanel
{
    public class DropShadowDirectionTests
    {
        [Fact]
        public void DiagonalDirectionsLieBetweenTheirTwoStraightOnes()
        {
            // Down is 0 and Right 90, Up 180: right-down is halfway between the first two, right-up between the last two.
            var converter = new DropShadowAngleToDirectionConverter();

            Assert.Equal(45, converter.GetAngleFromDirection(Direction.RightDown));
            Assert.Equal(Direction.RightUp, converter.GetClosestDirectionToAngle(140));
        }
    }
}
