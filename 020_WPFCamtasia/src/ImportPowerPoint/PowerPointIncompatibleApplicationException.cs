/*
 * Thrown when a cast fails while creating PowerPoint or opening a file; the import handler shows
 * the incompatible-application message with the file name.
 */
using System;

namespace WPFCamtasia.ImportPowerPoint
{
    public class PowerPointIncompatibleApplicationException : Exception
    {
        public PowerPointIncompatibleApplicationException()
        {

        }

        public PowerPointIncompatibleApplicationException(string message) : base(message)
        {

        }

        public PowerPointIncompatibleApplicationException(string message, Exception innerException) : base(message, innerException)
        {

        }
    }
}
