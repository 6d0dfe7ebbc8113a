/*
 * Carries the pack name, cursor name and bitmap of an added custom cursor as read-only values for
 * event handlers.
 */
using System;
using System.Windows.Media.Imaging;

namespace WPFCommonFiles.EventArguments
{
    public class CustomCursorAddedEventArgs : EventArgs
    {
        public CustomCursorAddedEventArgs(string cursorPackName, string cursorName, BitmapSource bitmap)
        {
            // Each argument is checked for null before it is stored, so handlers can rely on all
            // three values being set.
            CursorPackName = cursorPackName ?? throw new ArgumentNullException(nameof(cursorPackName));
            CursorName = cursorName ?? throw new ArgumentNullException(nameof(cursorName));
            Bitmap = bitmap ?? throw new ArgumentNullException(nameof(bitmap));
        }

        public string CursorPackName { get; }

        public string CursorName { get; }

        public BitmapSource Bitmap { get; }
    }
}
