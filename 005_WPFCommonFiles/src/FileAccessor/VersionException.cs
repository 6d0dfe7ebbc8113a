/*
 * Exception thrown by VersionValidator when a version is missing or its major number differs.
 */
using System;

namespace WPFCommonFiles.FileAccessor
{
    public class VersionException : Exception
    {
        public VersionException()
        {
        }

        public VersionException(string message): base(message)
        {
        }

        public VersionException(string message, Exception inner): base(message, inner)
        {
        }
    }
}
