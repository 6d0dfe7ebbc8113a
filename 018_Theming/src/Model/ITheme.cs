/*
 * Contract for a named, versioned theme identified by a Guid. It holds typed resources and tags
 * that point at those resources, raises events when either one changes, and can produce a copy of
 * itself.
 */
using System;
using System.Collections.Generic;

namespace Theming.Model
{
    public interface ITheme
    {
        string Name { get; set; }
        Guid Id { get; set; }
        Version ThemeVersion { get; set; }

        /// <summary>
        /// Resources and tags are grouped by their value type T, so each call reads or changes only
        /// the entries of one type.
        /// </summary>
        ICollection<IThemeResource<T>> GetResources<T>();
        IThemeResource<T> AddResource<T>(T resource, string name);
        void RemoveResource<T>(IThemeResource<T> resource);
        IThemeResource<T> UpdateResource<T>(T resource, string name);
        ICollection<IThemeTag<T>> GetTags<T>();
        IThemeTag<T> AddTag<T>(string tag, IThemeResource<T> resource);
        void RemoveTag<T>(IThemeTag<T> tag);

        event EventHandler ResourceModified;
        event EventHandler TagModified;

        ITheme Copy();
    }
}
