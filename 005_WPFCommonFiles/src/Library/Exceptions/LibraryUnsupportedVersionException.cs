/*
 * Raised when a library package fails the minimum version check; ToString gives only the message
 * and stack trace, without the type name or inner exception.
 */
using System;

namespace WPFCommonFiles.Library.Exceptions
{
    public class LibraryUnsupportedVersionException : Exception
    {
        public LibraryUnsupportedVersionException()
        {
        }

        public LibraryUnsupportedVersionException(string message) : base(message)
        {
        }

        public LibraryUnsupportedVersionException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public override string ToString() => Message + StackTrace;
    }
}
