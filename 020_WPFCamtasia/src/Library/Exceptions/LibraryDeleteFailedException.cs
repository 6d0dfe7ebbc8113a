using System;
using System.Collections.Generic;
using System.IO;
using WPFCommonFiles.Library;

namespace WPFCamtasia.Library.Exceptions
{
	/// <summary>
	/// Deleting a library failed: either the library may not be deleted, or some of its items are
	/// still on disk (UnsuccessfulDeletions).
	/// </summary>
	public class LibraryDeleteFailedException : IOException
	{
		public LibraryDeleteFailedException() { }

		public LibraryDeleteFailedException(string message) : base(message) { }

		public List<AssetViewModel> UnsuccessfulDeletions { get; } = new List<AssetViewModel>();
	}
}
