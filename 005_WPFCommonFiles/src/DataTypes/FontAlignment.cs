using System.Windows;

namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// An enumeration of the possible line alignments, center, right, or left
    /// </summary>
    public enum FontAlignment
    {
        /// <summary>
        /// The first member, and so the default value of the enum.
        /// </summary>
        DefaultAlignment,
        LeftAlignment,
        CenterAlignment,
        RightAlignment
    }
}
