/*
 * Exception for a library whose version is not supported, with the standard constructor set.
 * ToString returns the message joined directly to the stack trace, with no separator, type name or
 * inner exception.
 */
using System;
using System.Runtime.Serialization;

namespace WPFCamtasia.Library.Exceptions
{
	[Serializable]
	public class LibraryUnsupportedVersionException : Exception
	{
		public LibraryUnsupportedVersionException() { }

		public LibraryUnsupportedVersionException(string message) : base(message) { }

		public LibraryUnsupportedVersionException(string message, Exception innerException) : base(message, innerException) { }

		protected LibraryUnsupportedVersionException(SerializationInfo serializationInfo, StreamingContext streamingContext) : base(serializationInfo, streamingContext) { }

		public override string ToString()
		{
			return Message + StackTrace;
		}
	}
}
