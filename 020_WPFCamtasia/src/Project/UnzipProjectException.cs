/*
 * Exception type for a project that fails to unzip, derived from SystemException, with the three
 * usual constructors.
 */
using System;

namespace WPFCamtasia.Project
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class UnzipProjectException : SystemException
    {
        public UnzipProjectException()
        {
        }

        public UnzipProjectException(string message)
            : base(message)
        {
        }

        public UnzipProjectException(string message, Exception inner) 
            : base(message, inner)
        {
        }
    }
}
