/*
 * Exception type holding an optional message and inner exception, passing both straight to the
 * base Exception constructors without adding any state or behavior.
 */
using System;

namespace WPFSharedFiles.Shortcuts
{
    public class CollectionsOutOfSyncException : Exception
    {
        public CollectionsOutOfSyncException()
        { }

        public CollectionsOutOfSyncException(string message)
            : base(message)
        { }

        public CollectionsOutOfSyncException(string message, Exception innerException)
            : base(message, innerException)
        { }
    }
}
