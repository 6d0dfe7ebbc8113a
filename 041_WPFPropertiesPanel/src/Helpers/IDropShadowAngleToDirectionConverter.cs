/*
 * Converts between Direction and an angle in both directions. Going from an angle picks the
 * closest Direction, so an angle between directions does not survive the round trip.
 */
using WPFCommonControls;

namespace WPFPropertiesPanel.Helpers
{
    public interface IDropShadowAngleToDirectionConverter
    {
        double GetAngleFromDirection(Direction direction);
        Direction GetClosestDirectionToAngle(double angle);
    }
}
