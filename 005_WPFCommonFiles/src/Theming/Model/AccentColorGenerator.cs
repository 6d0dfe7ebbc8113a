/*
 * Narrows the inherited ColorGenerator to a Minimum of 150 and a Maximum of 255.
 */
namespace Theming.Model
{
    public class AccentColorGenerator : ColorGenerator
    {
        protected override int Minimum => 150;

        protected override int Maximum => 255;
    }
}
