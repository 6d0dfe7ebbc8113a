using System;
using WPFCommonFiles;
using WPFCommonFiles.Shortcuts;

namespace WPFCamtasia.Shortcuts
{
    /// <summary>
    /// Exception to be used when deserializing a shortcut file.
    /// </summary>
    public class ShortcutSerializationException : Exception
    {
        /// <summary>
        /// Initializes a new instance of ShortcutSerializationException.
        /// </summary>
        public ShortcutSerializationException()
        {
        }

        /// <summary>
        /// Initializes a new instance of ShortcutSerializationException with the given message.
        /// </summary>
        /// <param name="message">The exception's message.</param>
        public ShortcutSerializationException(string message) : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of ShortcutSerializationException with the given exception and message.
        /// </summary>
        /// <param name="message">The reason the exception occurred.</param>
        /// <param name="inner">The original exception that was caught.</param>
        public ShortcutSerializationException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
