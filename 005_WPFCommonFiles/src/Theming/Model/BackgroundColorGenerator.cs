/*
 * Narrows the inherited ColorGenerator to a Minimum of 0 and a Maximum of 100.
 */
namespace Theming.Model
{
    public class BackgroundColorGenerator : ColorGenerator
    {
        protected override int Minimum => 0;

        protected override int Maximum => 100;
    }
}
