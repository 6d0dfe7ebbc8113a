/*
 * Holds the model version that ThemeFactory stamps on new themes.
 */
using System;

namespace Theming.Model
{
    public static class ThemeModelVersion
    {
        public static Version ModelVersion { get; private set; } = new Version(0, 0, 1);
    }
}
