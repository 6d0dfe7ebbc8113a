/*
 * Kinds of recording, with other as the zero default.
 */
using System.Runtime.Serialization;

namespace Zoom.DataTypes
{
    public enum RecordingType
    {
        other = 0,

        /// <summary>
        /// EnumMember gives the serialized text with parentheses, which a C# identifier cannot
        /// contain.
        /// </summary>
        [EnumMember(Value = "shared_screen_with_speaker_view(CC)")]
        shared_screen_with_speaker_viewCC = 1,

        shared_screen_with_speaker_view = 2,

        shared_screen_with_gallery_view = 3,

        active_speaker = 4,

        gallery_view = 5,

        shared_screen = 6,

        audio_only = 7
    }
}
