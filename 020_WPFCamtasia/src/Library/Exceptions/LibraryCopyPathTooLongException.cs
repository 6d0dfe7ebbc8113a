using System;

namespace WPFCamtasia.Library.Exceptions
{
	/// <summary>
	/// Copying into a library failed because a path grew past the limit.
	/// </summary>
	public class LibraryCopyPathTooLongException : LibraryCopyFailedException
	{
		public LibraryCopyPathTooLongException(string message, Exception innerException) : base(message, innerException) { }
	}
}
