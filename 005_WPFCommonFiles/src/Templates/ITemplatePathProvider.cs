/*
 * Exposes one read-only FilePath string.
 */
namespace WPFCommonFiles.Templates;

public interface ITemplatePathProvider
{
    string FilePath { get; }
}
