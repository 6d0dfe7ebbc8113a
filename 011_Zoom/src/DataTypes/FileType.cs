/*
 * File types of a recording, with OTHER as the zero default.
 */
namespace Zoom.DataTypes
{
    public enum FileType
    {
        OTHER = 0,
        MP4 = 1,
        M4A = 2,
    }
}
