/*
 * Tags audio and video with fixed values 0 and 1 and lowercase Description strings.
 */
using System.ComponentModel;

namespace WPFRecorderInteropTypes.DataTypes
{
    /// <summary>
    ///     public ContentType
    /// </summary>
    public enum ContentType
    {
        [Description("audio")]
        Audio = 0,

        [Description("video")]
        Video = 1,
    }
}
