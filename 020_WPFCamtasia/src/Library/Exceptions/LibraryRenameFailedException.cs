using System;
using System.IO;

namespace WPFCamtasia.Library.Exceptions
{
	/// <summary>
	/// Renaming a library folder or asset failed.
	/// </summary>
	public class LibraryRenameFailedException : IOException
	{
		public LibraryRenameFailedException(string message, Exception innerException) : base(message, innerException) { }
	}
}
