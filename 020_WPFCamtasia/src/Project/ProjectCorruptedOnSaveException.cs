/*
 * An exception type for a project that became corrupted during save. It derives directly from
 * Exception and offers the usual message and inner-exception constructors.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace WPFCamtasia.Project
{
    [ExcludeFromCodeCoverage]
    public class ProjectCorruptedOnSaveException : Exception
    {
        public ProjectCorruptedOnSaveException()
        {
        }

        public ProjectCorruptedOnSaveException(string message)
            : base(message)
        {
        }

        public ProjectCorruptedOnSaveException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
