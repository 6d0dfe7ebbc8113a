/*
 * Theme view for this assembly only, which adds access to its per-type settings.
 */
using System.Collections.Generic;

namespace Theming.Model
{
    internal interface IThemeInternal : ITheme
    {
        ICollection<IThemeSettings> ThemeSettings { get; }
    }
}
