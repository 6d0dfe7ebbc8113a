/*
 * Thrown when the PowerPoint COM object cannot be created; the import handler catches it and shows
 * the not-installed message.
 */
using System;

namespace WPFCamtasia.ImportPowerPoint
{
    public class PowerPointApplicationMissingException : Exception
    {
        public PowerPointApplicationMissingException()
        {

        }

        public PowerPointApplicationMissingException(string message) : base(message)
        {

        }

        public PowerPointApplicationMissingException(string message, Exception innerException) : base(message, innerException)
        {

        }
    }
}
