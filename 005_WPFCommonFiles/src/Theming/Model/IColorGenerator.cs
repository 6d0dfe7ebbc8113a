namespace Theming.Model;

using System.Windows.Media;

/// <summary>
/// Extends the System.Windows.Media.Color class to allow small differences in colors
/// </summary>
public interface IColorGenerator
{
    /// <summary>
    /// Generates a Color that requires little memory
    /// </summary>
    /// <returns>System.Windows.Media.Color generated from the static constructors of this class</returns>
    Color GenerateColor();
}
