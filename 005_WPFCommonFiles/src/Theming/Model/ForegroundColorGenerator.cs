/*
 * Pins both the Minimum and the Maximum of the inherited ColorGenerator to 255.
 */
namespace Theming.Model
{
    public class ForegroundColorGenerator : ColorGenerator
    {
        protected override int Minimum => 255;

        protected override int Maximum => 255;
    }
}
