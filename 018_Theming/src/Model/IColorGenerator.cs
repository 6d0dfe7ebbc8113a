/*
 * Produces a Color value on request.
 */
using System.Windows.Media;

namespace Theming.Model
{
    public interface IColorGenerator
    {
        Color GenerateColor();
    }
}
