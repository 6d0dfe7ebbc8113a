/*
 * Thrown when PowerPoint fails to open or wrap a presentation; the import handler catches it and
 * shows a generic error naming the file.
 */
using System;

namespace WPFCamtasia.ImportPowerPoint
{
    public class PowerPointCorruptPresentationException : Exception
    {
        public PowerPointCorruptPresentationException()
        {

        }

        public PowerPointCorruptPresentationException(string message) : base(message)
        {

        }

        public PowerPointCorruptPresentationException(string message, Exception innerException) : base(message, innerException)
        {

        }
    }
}
