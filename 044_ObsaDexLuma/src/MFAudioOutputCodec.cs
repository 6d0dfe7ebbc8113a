/*
 * Two audio codec choices: MP3 has value 0 and AAC has value 1.
 */
namespace ObsaDex.Luma;

public enum MFAudioOutputCodec
{
    MP3, AAC
};
