/*
 * Exception type with the standard constructor set, including the serialization constructor that a
 * [Serializable] exception needs in order to be deserialized.
 */
using System;
using System.Runtime.Serialization;

namespace WPFCommonFiles.Exceptions
{
    [Serializable]
    public class IntentionalManagedException : Exception
    {
        public IntentionalManagedException() { }
        public IntentionalManagedException(string message) : base(message) { }
        public IntentionalManagedException(string message, Exception innerException) : base(message, innerException) { }

        protected IntentionalManagedException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
        {
        }
    }
}
