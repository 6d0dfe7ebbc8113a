/*
 * Exception type that FavoriteItemViewModel catches and ignores when an add or remove fails.
 */
using System;

namespace WPFCommonFiles.Favorites
{
    public class FavoritesModifierException : Exception
    {
        public FavoritesModifierException() : base() { }

        public FavoritesModifierException(string message) : base(message) { }

        public FavoritesModifierException(string message, Exception innerException) : base(message, innerException) { }
    }
}
