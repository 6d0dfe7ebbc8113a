/*
 * An exception type for a zipped project that cannot be used. It derives from SystemException and
 * offers the usual constructors: no message, a message, or a message with an inner cause.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace WPFCamtasia.Project
{
    [ExcludeFromCodeCoverage]
    public class InvalidZippedProjectException : SystemException
    {
        public InvalidZippedProjectException()
        {
        }

        public InvalidZippedProjectException(string message)
            : base(message)
        {
        }

        public InvalidZippedProjectException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
