/*
 * Minimum equals Maximum, so every generated color is white (255, 255, 255).
 */
namespace Theming.Model
{
	public class ForegroundColorGenerator : ColorGenerator
	{
		protected override int Minimum => 255;
		protected override int Maximum => 255;
	}
}
