/*
 * Wraps resource lookup by key and returns an untyped object.
 */
namespace WPFCommonFiles.Wrappers;

public interface ICurrentApplicationWrapper
{
    object FindResource(object resourceKey);
}
