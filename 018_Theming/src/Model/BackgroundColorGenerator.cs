/*
 * Draws each color channel from 0 to 99, giving dark colors.
 */
namespace Theming.Model
{
	public class BackgroundColorGenerator : ColorGenerator
	{
		protected override int Minimum => 0;
		protected override int Maximum => 100;
	}
}
