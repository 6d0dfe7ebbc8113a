/*
 * Builds a WPF Color from channel values given as fractions from 0.0 to 1.0, checking each channel
 * and scaling it to a byte. FromRGB fixes alpha at fully opaque and delegates to FromARGB.
 */
using System;
using System.Windows.Media;
using NeverTranslateNS;

namespace WPFPropertiesPanel.Helpers
{
    public static class DoublesToColorConverter
    {
        public static Color FromARGB(double alpha, double red, double green, double blue)
        {
            // Each channel is checked in turn, so the first one out of range decides the
            // exception; the message quotes the rejected value, not the channel's name.
            if (alpha < 0.0 || alpha > 1.0)
            {
                throw new ArgumentException($"{alpha} must be a value between 0.0 and 1.0".NeverTranslate());
            }

            if (red < 0.0 || red > 1.0)
            {
                throw new ArgumentException($"{red} must be a value between 0.0 and 1.0".NeverTranslate());
            }

            if (green < 0.0 || green > 1.0)
            {
                throw new ArgumentException($"{green} must be a value between 0.0 and 1.0".NeverTranslate());
            }

            if (blue < 0.0 || blue > 1.0)
            {
                throw new ArgumentException($"{blue} must be a value between 0.0 and 1.0".NeverTranslate());
            }

            // Math.Round with no mode rounds halves to even, so 0.5 gives 127.5, which rounds to
            // 128, and 1.0 gives 255.
            return Color.FromArgb((byte)Math.Round(alpha * 255), (byte)Math.Round(red * 255),
                (byte)Math.Round(green * 255), (byte)Math.Round(blue * 255));
        }

        public static Color FromRGB(double red, double green, double blue)
        {
            return FromARGB(1.0, red, green, blue);
        }
    }
}
