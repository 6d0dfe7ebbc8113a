/*
 * Exception raised when a logo cannot be imported into the theme directory. Its ToString returns
 * only the message followed by the stack trace, without the type name or any inner exception.
 */
using System;
using System.Runtime.Serialization;

namespace Theming.Logo
{
    [Serializable]
    public class LogoFailedToBeAddedException : Exception
    {
        public LogoFailedToBeAddedException()
        {
        }

        public LogoFailedToBeAddedException(string message) : base(message) { }
        public LogoFailedToBeAddedException(string message, Exception innerException) : base(message, innerException) { }

        protected LogoFailedToBeAddedException(SerializationInfo serializationInfo, StreamingContext streamingContext) : base(serializationInfo, streamingContext) { }


        public override string ToString()
        {
            return Message + StackTrace;
        }
    }
}
