/*
 * Stream labels for recorded sources, with Unknown at zero and None last.
 */
using System.Diagnostics.CodeAnalysis;

namespace WPFCommonFiles.DataTypes
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public enum StreamTag
    {
        Unknown,
        Screen,
        Camera,
        SystemAudio,
        MicAudio,
        Microphone,
        None
    }
}
