/*
 * Exception for library import failures that adds nothing beyond the standard constructors. Its
 * ToString returns just the message followed by the stack trace, leaving out the type name and
 * inner exception.
 */
using System;
using System.Runtime.Serialization;

namespace WPFCamtasia.Library.Exceptions
{
	[Serializable]
	public class LibraryImportException : Exception
	{
		public LibraryImportException() { }

		public LibraryImportException(string message) : base(message) { }

		public LibraryImportException(string message, Exception innerException) : base(message, innerException) { }

		protected LibraryImportException(SerializationInfo serializationInfo, StreamingContext streamingContext) : base(serializationInfo, streamingContext) { }

		public override string ToString()
		{
			return Message + StackTrace;
		}
	}
}
