/*
 * Exception thrown when a version is missing or unsupported. It has the standard constructors,
 * including the protected one used for serialization.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace WPFCamtasia.FileAccessor
{
	[Serializable]
	public class VersionException : Exception
	{
		public VersionException()
		{
		}

		public VersionException(string message)
			: base(message)
		{
		}

		public VersionException(string message, Exception inner)
			: base(message, inner)
		{
		}

		protected VersionException(
			SerializationInfo serializationInfo,
			StreamingContext streamingContext)
			: base(serializationInfo, streamingContext)
		{
		}
	}
}
