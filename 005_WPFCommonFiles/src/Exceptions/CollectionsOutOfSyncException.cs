/*
 * Exception type with no data of its own that offers the usual constructors; the protected
 * SerializationInfo constructor, together with [Serializable], lets serializers rebuild an
 * instance.
 */
using System;
using System.Runtime.Serialization;

namespace WPFCommonFiles.Exceptions
{
    [Serializable]
    public class CollectionsOutOfSyncException : Exception
    {
        public CollectionsOutOfSyncException()
        {
        }

        public CollectionsOutOfSyncException(string message)
            : base(message)
        {
        }

        public CollectionsOutOfSyncException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected CollectionsOutOfSyncException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
