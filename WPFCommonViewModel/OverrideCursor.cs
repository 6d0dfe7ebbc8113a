using System;
using System.Windows.Input;

namespace WPFCommonViewModel
{
    /// <summary>
    /// Shows a cursor over the whole application while an action runs.
    /// </summary>
    public static class OverrideCursor
    {
        /// <summary>
        /// Sets <see cref="Mouse.OverrideCursor"/> to <paramref name="cursor"/>, runs
        /// <paramref name="action"/> and puts the previous cursor back, even when the action throws.
        /// </summary>
        public static void OverrideCursorForAction(Cursor cursor, Action action)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }

            Cursor previousCursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = cursor;
            try
            {
                action();
            }
            finally
            {
                Mouse.OverrideCursor = previousCursor;
            }
        }
    }
}
