/*
 * Exception type for failures while modifying favorites; it carries no data of its own and
 * forwards to the standard Exception constructors.
 */
using System;

namespace WPFCamtasia.Favorites
{
    [Serializable]
    public class FavoritesModifierException : Exception
    {
        public FavoritesModifierException()
        {
        }

        public FavoritesModifierException(string message)
            : base(message)
        {
        }

        public FavoritesModifierException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Deserialization constructor that pairs with the Serializable attribute, so the exception
        /// can be rebuilt from serialized state.
        /// </summary>
        protected FavoritesModifierException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }
}
