/*
 * Answers one file-type question: whether a named file is an animated GIF.
 */
namespace WPFCommonFiles.Interfaces
{
    public interface IFileInfoProviderGate
    {
        bool IsAnimatedGIF(string fileName);
    }
}
