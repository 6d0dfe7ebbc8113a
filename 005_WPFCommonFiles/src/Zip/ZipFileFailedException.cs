/*
 * Exception thrown when zipping fails, with the usual set of constructors.
 */
using System;
using System.Runtime.Serialization;
namespace SharedManagedTypes.Zip
{
    [Serializable()]
    public class ZipFileFailedException : Exception
    {
        public ZipFileFailedException() : base()
        {
        }
        public ZipFileFailedException(string message) : base(message)
        {
        }
        public ZipFileFailedException(string message, Exception inner) : base(message, inner)
        {
        }
        /// <summary>
        /// Lets the serialization infrastructure rebuild the exception, as the Serializable
        /// attribute requires.
        /// </summary>
        protected ZipFileFailedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
