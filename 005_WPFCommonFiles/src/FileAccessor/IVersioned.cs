/*
 * Exposes an object's System.Version for version checks.
 */
namespace WPFCommonFiles.FileAccessor
{
    public interface IVersioned
    {
        System.Version Version { get; }
    }
}
