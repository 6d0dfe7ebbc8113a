/*
 * Three exception types that add no members, so callers can tell these failures apart only by
 * catching the specific type. Each offers parameterless, message, and message-with-inner-exception
 * constructors that pass straight to System.Exception, and each is marked [Serializable].
 */
using System;

namespace WPFCommonFiles.Exceptions
{
	[Serializable]
	public class PowerPointIncompatibleApplicationException : System.Exception
	{
		public PowerPointIncompatibleApplicationException() { }
		public PowerPointIncompatibleApplicationException(string message) : base(message) { }
		public PowerPointIncompatibleApplicationException(string message, System.Exception innerException) : base(message, innerException) { }
	}

	[Serializable]
	public class PowerPointApplicationMissingException : System.Exception
	{
		public PowerPointApplicationMissingException() { }
		public PowerPointApplicationMissingException(string message) : base(message) { }
		public PowerPointApplicationMissingException(string message, System.Exception innerException) : base(message, innerException) { }
	}

	[Serializable]
	public class PowerPointCorruptPresentationException : System.Exception
	{
		public PowerPointCorruptPresentationException() { }
		public PowerPointCorruptPresentationException(string message) : base(message) { }
		public PowerPointCorruptPresentationException(string message, System.Exception innerException) : base(message, innerException) { }
	}
}
