using System;
using System.Diagnostics.CodeAnalysis;

namespace WPFCommonFiles
{
    /// <summary>
    /// Contains information needed to convert a 
    /// theme id to a serialized theme
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class GetSerializedThemeEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor for GetSerializedThemeEventArgs
        /// </summary>
        /// <param name="themeId">The ID of the theme we want to obtain a serialized version of</param>
        public GetSerializedThemeEventArgs(string themeId)
        {
            // The id is fixed at construction; the handler fills SerializedTheme and the raiser
            // reads it back afterwards.
            ThemeId = themeId;
        }

        /// <summary>
        /// The id of the theme we want to get a serialized version of.
        /// </summary>
        public string ThemeId { get; }

        /// <summary>
        /// The serialized version of the theme.
        /// </summary>
        public string SerializedTheme { get; set; }
    }
}
