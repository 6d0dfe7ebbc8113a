/*
 * A named resource of type T together with the tags that refer to it.
 */
using System.Collections.Generic;

namespace Theming.Model
{
    public interface IThemeResource<T> : IThemeResource
    {
        string Name { get; }
        T Value { get; set; }
        ICollection<IThemeTag<T>> AssociatedTags { get; }
    }
}
