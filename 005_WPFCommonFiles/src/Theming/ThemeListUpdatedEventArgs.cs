using System;
using System.Collections.Generic;
using System.Linq;

namespace Theming
{
    /// <summary>
    /// Raised when the theme list changes; UpdatedThemeIDs names the themes whose contents changed
    /// and is empty when themes were only added, removed or reloaded.
    /// </summary>
    public class ThemeListUpdatedEventArgs : EventArgs
    {
        public ThemeListUpdatedEventArgs()
            : this(Enumerable.Empty<Guid>())
        {
        }

        public ThemeListUpdatedEventArgs(IEnumerable<Guid> updatedThemeIDs)
        {
            UpdatedThemeIDs = updatedThemeIDs?.ToList() ?? throw new ArgumentNullException(nameof(updatedThemeIDs));
        }

        public IEnumerable<Guid> UpdatedThemeIDs { get; }
    }
}
