namespace Theming.Model;
using System.Collections.Generic;

/// <summary>
/// Untyped base of IThemeSettings&lt;T&gt;, so a theme holds the settings of every type in one list.
/// </summary>
public interface IThemeSettings
{
}

/// <summary>
/// IThemeSettings that are generic. Avoids the base class to be generic programmers don't get confused as to whether an object is generic or not.
/// </summary>
/// <typeparam name="T">The Type of tag and resources the settings contains.</typeparam>
public interface IThemeSettings<T> : IThemeSettings
{
    ICollection<IThemeResource<T>> Resources { get; }

    /// <summary>
    /// Held as IThemeTagInternal so serialization can read each tag's AssociatedResource name.
    /// </summary>
    ICollection<IThemeTagInternal<T>> Tags { get; }
}
