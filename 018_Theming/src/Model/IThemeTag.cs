/*
 * A tag name bound to a resource of the same type T.
 */
namespace Theming.Model
{
    public interface IThemeTag<T>
    {
        string Tag { get; set; }
        IThemeResource<T> ReferencedResource { get; set; }
    }
}
