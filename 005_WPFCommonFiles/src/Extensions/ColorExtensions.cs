/*
 * Keeps a color's red, green and blue but forces alpha to 255.
 */
using System.Windows.Media;

namespace WPFCommonFiles.Extensions
{
	public static class ColorExtensions
	{
		public static Color AsOpaqueColor(this Color color)
		{
			return new Color { A = 255, R = color.R, G = color.G, B = color.B };
		}
	}
}
