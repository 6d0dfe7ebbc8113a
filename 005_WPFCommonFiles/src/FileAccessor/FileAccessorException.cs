/*
 * Exception raised by JsonFileAccessor when a file is missing or reading it throws a system
 * exception.
 */
using System;

namespace WPFCommonFiles.FileAccessor
{
    public class FileAccessorException : Exception
    {
        public FileAccessorException() : base() {}

        public FileAccessorException(string message) : base(message) {}

        public FileAccessorException(string message, Exception innerException) : base(message, innerException) {}
    }
}
