/*
 * Maps eight compass directions to drop-shadow angles in degrees, and maps an arbitrary angle back
 * to the nearest of those directions. Both lookups search one shared static table, so the table's
 * order does not matter. The reverse lookup first normalises the angle into 0 to 360 and snaps it
 * to a multiple of 45, and every such multiple is in the table.
 */
using System.Collections.Generic;
using System.Linq;
using WPFCommonControls;
using WPFPropertiesPanel.DataTypes;

namespace WPFPropertiesPanel.Helpers
{
    public class DropShadowAngleToDirectionConverter : IDropShadowAngleToDirectionConverter
    {
        private static readonly List<DropShadowAngle> _dropShadowAngleList = CreateDropShadowAngleList();

        private static List<DropShadowAngle> CreateDropShadowAngleList()
        {
            var list = new List<DropShadowAngle>()
            {
                CreateDropShadowAngle(Direction.Left, 270),
                CreateDropShadowAngle(Direction.RightUp, 135),
                CreateDropShadowAngle(Direction.LeftDown, 315),
                CreateDropShadowAngle(Direction.Up, 180),
                CreateDropShadowAngle(Direction.Down, 0),
                CreateDropShadowAngle(Direction.Right, 90),
                CreateDropShadowAngle(Direction.RightDown, 45),
                CreateDropShadowAngle(Direction.LeftUp, 225)
            };
            return list;
        }

        private static DropShadowAngle CreateDropShadowAngle(Direction direction, double angle)
        {
            return new DropShadowAngle
            {
                Direction = direction,
                Angle = angle
            };
        }

        /// <summary>
        /// First throws InvalidOperationException if the direction has no entry in the table.
        /// </summary>
        public double GetAngleFromDirection(Direction direction)
        {
            return _dropShadowAngleList
                .Where(x => x.Direction == direction)
                .Select(x => x.Angle)
                .First();
        }

        public Direction GetClosestDirectionToAngle(double angle)
        {
            // C# % keeps the sign of the dividend, so -100 stays -100 and the next step lifts it
            // to 260.
            angle %= 360;
            if (angle < 0)
            {
                angle += 360;
            }

            double offset = 22.5;
            double divisor = 45;
            int directionCount = 8;

            // Adding half a sector before the integer division rounds to the nearest 45°. For 260:
            // (282.5 / 45) = 6.27, truncated to 6, which gives 270, Left. For 350: 372.5 / 45 =
            // 8.27, truncated to 8, and 8 % 8 = 0, which gives Down, so angles from 337.5 up wrap
            // back to 0.
            double directionAngle = ((int)((angle + offset) / divisor) % directionCount) * divisor;

            // The result is a whole multiple of 45, so exact double equality matches the table
            // entry.
            return _dropShadowAngleList
                .Where(x => x.Angle == directionAngle)
                .Select(x => x.Direction)
                .FirstOrDefault();
        }
    }
}
