/*
 * Names three aspect ratios, each with a fixed integer value and a lowercase Description string.
 */
using System.ComponentModel;

namespace WPFRecorderInteropTypes.DataTypes
{
    /// <summary>
    ///     public Aspect Ratio Type
    /// </summary>
    public enum AspectRatio
    {
        [Description("wide")]
        Wide = 0,
        [Description("vertical")]
        Vertical = 1,
        [Description("square")]
        Square = 2,
    }
}
