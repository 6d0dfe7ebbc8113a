/*
 * Exception type for a failed template save, derived directly from Exception, with the three usual
 * constructors.
 */
using System;

namespace WPFCamtasia.Project
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class TemplateSaveFailedException : Exception
    {
        public TemplateSaveFailedException()
        {
        }

        public TemplateSaveFailedException(string message)
            : base(message)
        {
        }

        public TemplateSaveFailedException(string message, Exception innerException)
            : base(message, innerException)
        {

        }
    }
}
