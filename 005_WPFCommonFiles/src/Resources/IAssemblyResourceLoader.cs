/*
 * Lists resource names and returns a named resource as dynamic JSON.
 */
namespace WPFCommonFiles.ResourceLoading;

public interface IAssemblyResourceLoader
{
    string[] GetResourceNames();

    dynamic GetResourceAsJson(string name);
}
