/*
 * Copies a WPF Color, keeping red, green and blue and forcing alpha to 255, so (128, 10, 20, 30)
 * becomes (255, 10, 20, 30).
 */
using System.Windows.Media;

namespace WPFPropertiesPanel.Annotations
{
    public static class ColorExtensions
    {
        public static Color AsOpaqueColor(this Color color)
        {
            return new Color()
            {
                A = 255,
                R = color.R,
                G = color.G,
                B = color.B
            };
        }
    }
}
