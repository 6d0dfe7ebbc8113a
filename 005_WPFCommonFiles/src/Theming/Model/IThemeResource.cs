namespace Theming.Model;
using System.Collections.Generic;

/// <summary>
/// A resource is a name value pair.
/// </summary>
public interface IThemeResource<T>
{
    /// <summary>
    /// Unique within a theme; adding a duplicate name is an error.
    /// </summary>
    string Name { get; }

    T Value { get; set; }

    ICollection<IThemeTag<T>> AssociatedTags { get; }
}
