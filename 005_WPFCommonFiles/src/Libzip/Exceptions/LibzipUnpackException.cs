/*
 * Exception raised when a library archive cannot be unpacked, for example by LibraryUnzipper when
 * disk space is short.
 */
using System;

namespace WPFCommonFiles.Libzip.Exceptions
{
    public class LibzipUnpackException : Exception
    {
        public LibzipUnpackException()
        {
        }

        public LibzipUnpackException(string message)
            : base(message)
        {
        }

        public LibzipUnpackException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Returns the message followed directly by the stack trace, leaving out the type name and
        /// inner exception text that the base ToString would include.
        /// </summary>
        public override string ToString()
        {
            return Message + StackTrace;
        }
    }
}
