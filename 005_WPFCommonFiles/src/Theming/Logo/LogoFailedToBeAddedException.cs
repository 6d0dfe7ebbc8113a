/*
 * Exception raised when a logo cannot be added. Its ToString gives only the message followed
 * directly by the stack trace, without the type name or inner exception.
 */
using System;

namespace Theming.Logo
{
    public class LogoFailedToBeAddedException : Exception
    {
        public LogoFailedToBeAddedException()
        {
        }
        public LogoFailedToBeAddedException(string message) : base(message)
        {
        }
        public LogoFailedToBeAddedException(string message, Exception innerException) : base(message, innerException)
        {
        }
        public override string ToString()
        {
            return Message + StackTrace;
        }
    }
}
