namespace Theming.Model;

/// <summary>
/// Provides an interface for the application to create tags and assign a paticular theme resource to that tag.  The tag can be any string and the application must somehow know of all tags in the theme and what those tags mean.  The type of the tags become a friendly english description of what the tag represents.
/// </summary>
public interface IThemeTag<T>
{
    /// <summary>
    /// The string of the tag without a resource assignment
    /// </summary>
    string Tag { get; set; }

    /// <summary>
    /// The resource the tag has been mapped to
    /// </summary>
    IThemeResource<T> ReferencedResource { get; set; }
}
