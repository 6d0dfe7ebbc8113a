/*
 * Binds a file extension pattern to a drop target and a flag that allows several files. The
 * constructor rejects an empty pattern or a null target.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace WPFCommonFiles.Drags
{
	[ExcludeFromCodeCoverage]
	public class ExplorerDragDropFormat
	{
		public string FileExtensionPattern { get; }
		public IFileDropTarget DropTarget { get; }
		public bool AllowMultiple { get; }

		public ExplorerDragDropFormat(string fileExtensionPattern, IFileDropTarget dropTarget, bool allowMultiple)
		{

			// Both null and empty patterns throw ArgumentNullException.
			if (String.IsNullOrEmpty(fileExtensionPattern))
			{
				throw new ArgumentNullException(nameof(fileExtensionPattern));
			}

			FileExtensionPattern = fileExtensionPattern;
			AllowMultiple = allowMultiple;
			DropTarget = dropTarget ?? throw new ArgumentNullException(nameof(dropTarget));
		}
	}
}
