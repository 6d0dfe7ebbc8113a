namespace Selection.UI;

/// <summary>
/// The width-to-height ratio that an <see cref="AspectRatio"/> locks a region to.
/// </summary>
public static class AspectRatioExtensions
{
    /// <summary>
    /// Width divided by height, e.g. 16/9 for <see cref="AspectRatio.AspectRatio16x9"/>; no
    /// ratio gives 0.
    /// </summary>
    public static double Ratio(this AspectRatio aspectRatio)
    {
        switch (aspectRatio)
        {
            case AspectRatio.AspectRatio1x1:
                return 1d;
            case AspectRatio.AspectRatio4x3:
                return 4d / 3d;
            case AspectRatio.AspectRatio16x9:
                return 16d / 9d;
            default:
                return 0d;
        }
    }
}
