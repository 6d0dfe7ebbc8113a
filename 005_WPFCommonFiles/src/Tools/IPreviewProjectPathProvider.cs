/*
 * Maps an effect name to preview video and thumbnail paths, and a category with an effect name to
 * a generated base project and its path.
 */
namespace WPFCommonFiles.Tools;

public interface IPreviewProjectPathProvider
{
    string PremadeEffectPreviewVideoFromName(string effectName);
    string PremadeEffectPreviewThumbFromName(string effectName);
    string GetGeneratedPreviewBaseProject(string effectCategoryName, string effectName);
    string GetGeneratedPreviewBaseProjectPath(string effectCategoryName, string effectName);
}
