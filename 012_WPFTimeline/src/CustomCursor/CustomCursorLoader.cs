using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Resources;
using NeverTranslateNS;

namespace WPFTimeline.CustomCursor
{
    /// <summary>
    /// A helper class that loads a cursor from embedded .ani/.cur file resources.
    /// </summary>
    public static class CustomCursorLoader
    {
        /// <summary>
        /// Load a custom cursor from an embedded .ani/.cur file resource
        /// </summary>
        /// <param name="cursorName">The .ani/.cur file embedded resource name</param>
        /// <param name="fallbackCursor">The cursor to use, if the .ani/.cur file resource cannot be found/read.</param>
        /// <returns>
        /// The loaded cursor.<br/>
        /// This will be the <paramref name="fallbackCursor"/>, if it could not find this resource.
        /// </returns>
        public static Cursor LoadCursor(string cursorName, Cursor fallbackCursor)
        {
            try
            {
                // The resource is relative to the WPFTimeline assembly's SharedImg folder, so
                // cursorName must be a file name within that folder.
                StreamResourceInfo info = Application.GetResourceStream(new Uri(NeverTranslateClass.NeverTranslate("/WPFTimeline;component/SharedImg/" + cursorName), UriKind.Relative));

                if (info != null)
                {
                    // The Cursor is made from the resource stream with scaling enabled.
                    return new Cursor(info.Stream, true);
                }
            }
            catch
            {
                //Exception can happen
            }

            // Reached when the resource cannot be found or read, or the Cursor constructor throws.
            return fallbackCursor;
        }
    }
}
