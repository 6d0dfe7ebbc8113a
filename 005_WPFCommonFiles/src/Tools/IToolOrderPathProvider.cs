/*
 * Exposes one read-only FilePath string.
 */
namespace WPFCommonFiles.Tools;

public interface IToolOrderPathProvider
{
    string FilePath { get; }
}
