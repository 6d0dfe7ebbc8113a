using System;
using System.IO;

namespace WPFCamtasia.Library.Exceptions
{
	/// <summary>
	/// Copying into a library failed; RootCopyPath is the topmost folder the copy created, for the
	/// caller to clean up.
	/// </summary>
	public class LibraryCopyFailedException : IOException
	{
		public LibraryCopyFailedException(string message) : base(message) { }

		public LibraryCopyFailedException(string message, Exception innerException) : base(message, innerException) { }

		public string RootCopyPath { get; set; }
	}
}
