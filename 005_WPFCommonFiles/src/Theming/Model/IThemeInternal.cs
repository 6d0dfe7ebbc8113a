/*
 * Extends ITheme with its collection of untyped IThemeSettings, whose typed forms hold resources
 * and tags.
 */
namespace Theming.Model;

using System.Collections.Generic;

public interface IThemeInternal : ITheme
{
    ICollection<IThemeSettings> ThemeSettings { get; }
}
