/*
 * Exception type for a template that cannot be replaced, derived from SystemException, with the
 * three usual constructors.
 */
using System;

namespace WPFCamtasia.Project
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class UnableToReplaceTemplateException : SystemException
    {
        public UnableToReplaceTemplateException()
        {
        }

        public UnableToReplaceTemplateException(string message)
            : base(message)
        {
        }

        public UnableToReplaceTemplateException(string message, Exception inner) 
            : base(message, inner)
        {
        }
    }
}
