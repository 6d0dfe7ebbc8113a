/*
 * Exception with no state of its own; each constructor passes the message, inner exception or
 * serialization data straight to Exception.
 */
using System;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace WPFCamtasia.FileAccessor
{
	[Serializable]
	public class FileAccessorException : Exception
	{
		public FileAccessorException() : base() { }

		public FileAccessorException(string message) : base(message) { }

		public FileAccessorException(string message, Exception innerException) : base(message, innerException) { }

		/// <summary>
		/// Lets the [Serializable] type be rebuilt from serialized data.
		/// </summary>
		protected FileAccessorException( SerializationInfo info, StreamingContext context ) : base( info, context ) { }
	}
}
