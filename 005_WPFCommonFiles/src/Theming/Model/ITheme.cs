namespace Theming.Model;
using System;
using System.Collections.Generic;

/// <summary>
/// A theme is an abstraction to assist the user with future themes by providing resources within a pre-defined type with a tag to be used as a link
/// </summary>
public interface ITheme
{
    /// <summary>
    /// The friendly name of the theme.  The user will see this
    /// The first character of the name specifies the ordering of the themes, to force placement earlier or later in the file.
    /// Copy themes should not propagate this change
    /// </summary>
    string Name { get; set; }

    /// <summary>
    /// Systems will be able to track themes via this guid.  It is copied upon Copy().
    /// </summary>
    Guid Id { get; set; }

    /// <summary>
    /// Version of the theme. This is to maintain compatibility with future changes in themes.
    /// </summary>
    Version ThemeVersion { get; set; }

    /// <summary>
    /// Creates a list of IThemeResources with generic type T from all of the instances of type T that are stored in this theme
    /// </summary>
    /// <typeparam name="T">The type of the resource desired</typeparam>
    /// <returns>A list of IThemeResources that hold the desired resources.  If the desired type is not supported, it will be an empty list'</returns>
    ICollection<IThemeResource<T>> GetResources<T>();

    /// <summary>
    /// Adds the resource to the theme and returns the resource back to the user
    /// </summary>
    /// <typeparam name="T">The type of resource being added.  If this type is not supported by the theme, no action will be taken.</typeparam>
    /// <param name="resource">Resource to add to the theme</param>
    /// <param name="name">The unique identifier for this particular resource</param>
    /// <returns>A reference to the IThemeResource that is stored in the theme or null if an error occurred</returns>
    IThemeResource<T> AddResource<T>(T resource, string name);

    /// <summary>
    /// Removes the given resource from the theme and invokes the theme modified event
    /// </summary>
    /// <typeparam name="T">The Type of resource to remove</typeparam>
    /// <param name="resource">The resource to remove</param>
    void RemoveResource<T>(IThemeResource<T> resource);

    /// <summary>
    /// Updates a value of, and/or name, a resource that already exists in this theme.
    /// </summary>
    /// <typeparam name="T">The type of resource being updated. If this type is not supported by the theme, no action will be taken.</typeparam>
    /// <param name="resource">Resource to update in the theme</param>
    /// <param name="name">The new unique identifier for this particular resource</param>
    /// <returns>
    /// A reference to the IThemeResource that is stored in the theme or null if an error occurred.
    /// If an error occurs, the resource being updated will not exist in the theme.
    /// </returns>
    IThemeResource<T> UpdateResource<T>(T resource, string name);

    /// <summary>
    /// Gets all the tags in a list
    /// </summary>
    /// <typeparam name="T">The type of tag to get.  This must be supported by the theme, otherwise the return value will be an empty list.</typeparam>
    /// <returns>A list of the tags of specified type.  If the type is not supported the list will be empty'</returns>
    ICollection<IThemeTag<T>> GetTags<T>();

    /// <summary>
    /// Adds the specified tag to the theme with the specified resource and invokes the Theme Modified event
    /// </summary>
    /// <typeparam name="T">The type of resource to add.  The tag will be created for this resource and added to the Theme</typeparam>
    /// <param name="tag">The name of the tag.  If this tag already exists for the same resource, it will not be created and the existing one will be returned</param>
    /// <param name="resource">The resource referenced by the tag.  If it is not stored in the theme it will not be stored with the Tag.  Use a different API to store the resource in the theme.</param>
    /// <returns>The tag indicated by the specified name.</returns>
    IThemeTag<T> AddTag<T>(string tag, IThemeResource<T> resource);

    /// <summary>
    /// Removes the tag from the theme and invokes the theme modified event
    /// </summary>
    /// <typeparam name="T">The type of tag to remove from the theme. This theme must support this type, otherwise an exception will be thrown</typeparam>
    /// <param name="tag">The tag object to be remvoed from this theme.</param>
    void RemoveTag<T>(IThemeTag<T> tag);

    /// <summary>
    /// Invoked when the data in the theme has changed.  
    /// </summary>
    event EventHandler ResourceModified;

    /// <summary>
    /// Invoked when the tags in the theme have changed.  
    /// </summary>
    event EventHandler TagModified;

    /// <summary>
    /// Returns a deep copy of this theme with its settings
    /// </summary>
    /// <returns>A deep copy of this theme with all of its settings.  This copy's file location will be the default</returns>
    ITheme Copy();
}
