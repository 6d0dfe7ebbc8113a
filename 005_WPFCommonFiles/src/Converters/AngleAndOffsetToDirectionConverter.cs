/*
 * Turns an angle in degrees and an offset into one of eight directions, or into Center when the
 * offset is zero, for a multi-binding. Convert snaps the angle to the nearest 45-degree sector and
 * remembers its inputs. ConvertBack returns the sector's central angle with the remembered offset,
 * or the remembered angle with offset 0 for Center.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using WPFCommonControls;

namespace WPFCommonFiles.Converters
{
    public class AngleAndOffsetToDirectionConverter : IMultiValueConverter
    {
        /// <summary>
        /// Last angle and offset passed to Convert with a nonzero offset; ConvertBack uses them for
        /// the value that a direction cannot express.
        /// </summary>
        private double _angle;
        private double _offset;

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null ||
                !(values[0] is double) ||
                !(values[1] is double))
            {
                return DependencyProperty.UnsetValue;
            }

            var angle = (double) values[0];
            var offset = (double) values[1];

            // Returns before the fields are updated, so a zero offset leaves the previous angle
            // and offset in place.
            if (offset == 0)
            {
                return Direction.Center;
            }

            _angle = angle;
            _offset = offset;

            // The C# remainder keeps the sign, so -100 % 360 is -100 and the next step shifts it
            // to 260.
            angle = angle % 360;
            if (angle < 0)
            {
                angle = angle + 360;
            }

            double angleOffset = 22.5;
            double angleScale = 45;
            int numDirections = 8;
            // Adding 22.5 centres each sector on its direction. For 350: 372.5 / 45 = 8.27,
            // truncated to 8, and 8 modulo 8 is 0, so Right. For 260: 282.5 / 45 = 6.27, truncated
            // to 6, and 6 * 45 = 270, so Up.
            var boundedAngle = (((int) ((angle + angleOffset) / angleScale) % numDirections) * angleScale);

            // 270 maps to Up and 90 to Down, so angles grow clockwise, as on a screen whose y axis
            // points down.
            switch (boundedAngle)
            {
                case 315:
                    return Direction.UpRight;
                case 270:
                    return Direction.Up;
                case 225:
                    return Direction.UpLeft;
                case 180:
                    return Direction.Left;
                case 135:
                    return Direction.DownLeft;
                case 90:
                    return Direction.Down;
                case 45:
                    return Direction.DownRight;
                case 0:
                    return Direction.Right;
                default:
                    return DependencyProperty.UnsetValue;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            var direction = value as Direction?;
            if (direction == null)
            {
                return null;
            }

            object[] values = new object[2];

            if (direction == Direction.Center)
            {
                values[0] = _angle;
                values[1] = 0.0;
                return values;
            }

            switch (direction)
            {
                case Direction.UpRight:
                    values[0] = 315.0;
                    break;
                case Direction.Up:
                    values[0] = 270.0;
                    break;
                case Direction.UpLeft:
                    values[0] = 225.0;
                    break;
                case Direction.Left:
                    values[0] = 180.0;
                    break;
                case Direction.DownLeft:
                    values[0] = 135.0;
                    break;
                case Direction.Down:
                    values[0] = 90.0;
                    break;
                case Direction.DownRight:
                    values[0] = 45.0;
                    break;
                case Direction.Right:
                    values[0] = 0.0;
                    break;
                default:
                    values[0] = DependencyProperty.UnsetValue;
                    break;
            }

            values[1] = _offset;
            return values;
        }
    }
}
