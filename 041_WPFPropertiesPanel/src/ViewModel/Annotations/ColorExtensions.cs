/*
 * Copies a WPF color with alpha forced to fully opaque, keeping its red, green and blue.
 */
namespace WPFPropertiesPanel.ViewModel.Annotations
{
	using System.Windows.Media;

	public static class ColorExtensions
	{
		public static Color AsOpaqueColor(this Color color)
		{
			return new Color() { A = 0xFF, R = color.R, G = color.G, B = color.B };
		}
	}
}
