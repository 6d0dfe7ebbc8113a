/*
 * Draws each color channel from 150 to 254, giving lighter colors.
 */
namespace Theming.Model
{
	public class AccentColorGenerator : ColorGenerator
	{
		protected override int Minimum => 150;
		protected override int Maximum => 255;
	}
}
