/*
 * Exception raised when two parallel collections differ in length, as the colour-formatting
 * behaviour does for its arguments and colours. It provides the usual four constructors, including
 * the serialization one that goes with [Serializable].
 */
using System;
using System.Runtime.Serialization;

namespace WPFCamtasia.Shortcuts
{
    [Serializable]
    public class CollectionsOutOfSyncException : Exception
    {
        public CollectionsOutOfSyncException()
        {
        }

        public CollectionsOutOfSyncException(string message) : base(message)
        {
        }

        public CollectionsOutOfSyncException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected CollectionsOutOfSyncException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
