using System;

namespace WPFCamtasia.Library.Exceptions
{
	/// <summary>
	/// Renaming failed because the new path is past the limit.
	/// </summary>
	public class LibraryRenamePathTooLongException : LibraryRenameFailedException
	{
		public LibraryRenamePathTooLongException(string message, Exception innerException) : base(message, innerException) { }
	}
}
