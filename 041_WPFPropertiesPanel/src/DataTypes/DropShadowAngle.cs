/*
 * Pairs a shadow direction with a numeric angle; it is plain data with no change notification.
 */
using WPFCommonControls;

namespace WPFPropertiesPanel.DataTypes
{
    public class DropShadowAngle
    {
        public Direction Direction { get; set; }

        public double Angle { get; set; }
    }
}
