namespace Selection.UI;

/// <summary>
/// Aspect ratio.
/// </summary>
public enum AspectRatio
{
    /// <summary>
    /// No aspect ratio defined.
    /// </summary>
    AspectRatioNone = 0,
    /// <summary>
    /// 1X1 aspect ratio.
    /// </summary>
    AspectRatio1x1 = 1,
    /// <summary>
    /// 4X3 aspect ratio.
    /// </summary>
    AspectRatio4x3 = 2,
    /// <summary>
    /// 16X9 aspect ratio.
    /// </summary>
    AspectRatio16x9 = 3
}
