using System;

namespace WPFCommonFiles.Helpers
{
    /// <summary>
    /// Reads enum values kept as their names (as the updater keeps its ring).
    /// </summary>
    public static class EnumHelper
    {
        /// <summary>
        /// The named member of T, or defaultValue when the text is missing or names no member.
        /// </summary>
        public static T ParseOrDefault<T>(string value, T defaultValue) where T : struct, Enum
        {
            return Enum.TryParse(value, out T result) && Enum.IsDefined(typeof(T), result) ? result : defaultValue;
        }
    }
}
