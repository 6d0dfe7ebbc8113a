/*
 * Looks up a string resource by its resource name.
 */
namespace WPFCommonFiles.Services;

public interface IResourceStringProvider
{
    string GetResourceString(string resourceName);
}
