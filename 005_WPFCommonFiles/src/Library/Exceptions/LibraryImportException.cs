/*
 * Exception for failed library imports whose ToString gives only the message and stack trace,
 * without the type name or inner exception.
 */
using System;

namespace WPFCommonFiles.Library.Exceptions
{
    public class LibraryImportException : Exception
    {
        public LibraryImportException()
        {
        }

        public LibraryImportException(string message) : base(message)
        {
        }

        public LibraryImportException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public override string ToString() => Message + StackTrace;
    }
}
