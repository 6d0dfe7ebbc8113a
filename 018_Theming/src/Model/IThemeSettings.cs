/*
 * Per-type settings holding the resources of type T and their internal tags.
 */
using System.Collections.Generic;

namespace Theming.Model
{
    internal interface IThemeSettings<T> : IThemeSettings
    {
        ICollection<IThemeResource<T>> Resources { get; }

        ICollection<IThemeTagInternal<T>> Tags { get; }
    }
}
