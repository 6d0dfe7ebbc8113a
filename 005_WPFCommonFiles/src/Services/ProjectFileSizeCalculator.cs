/*
 * Measures project sizes in bytes on thread-pool tasks. A standalone project counts its whole
 * containing folder, any other project counts only its own file, and a template folder counts the
 * folder itself. Every lookup swallows exceptions and reports 0, so a missing or unreadable path
 * looks the same as an empty one.
 */
using SharedManagedTypes.IOHelpers;
using System;
using System.Threading.Tasks;
using SystemInterface.IO;

namespace WPFCommonFiles.Services
{
	public class ProjectFileSizeCalculator : IProjectFileSizeCalculator
	{
		private readonly IFileInfoFactory _fileInfoFactory;
		private readonly IDirectoryInfoFactory _directoryInfoFactory;
		private readonly IDirectory _directory;
		private readonly IStandAloneProjectFileChecker _standAloneProjectFileChecker;

		public ProjectFileSizeCalculator(IFileInfoFactory fileInfoFactory, IDirectoryInfoFactory directoryInfoFactory, IDirectory directory, IStandAloneProjectFileChecker standAloneProjectFileChecker)
		{
			_fileInfoFactory = fileInfoFactory ?? throw new ArgumentNullException(nameof(fileInfoFactory));
			_directoryInfoFactory = directoryInfoFactory ?? throw new ArgumentNullException(nameof(directoryInfoFactory));
			_directory = directory ?? throw new ArgumentNullException(nameof(directory));
			_standAloneProjectFileChecker = standAloneProjectFileChecker ?? throw new ArgumentNullException(nameof(standAloneProjectFileChecker));
		}

		public Task<long> GetProjectFileSizeAsync(string tscprojectFilePath)
		{
			return Task.Run(() =>
			{
				// The injected checker decides whether the project's folder belongs to it alone,
				// which is what makes the whole folder size the right measure.
				if (_standAloneProjectFileChecker.IsStandAloneProjectFile(tscprojectFilePath))
				{
					try
					{
						// GetDirectorySize is called on the file's parent folder, so sibling files
						// in that folder are counted too.
						return _directory.GetParent(tscprojectFilePath).GetDirectorySize();
					}
					catch { }

					return 0L;
				}
				else
				{
					return GetFileSizeForFile(tscprojectFilePath);
				}
			});
		}

		public Task<long> GetTemplateFolderSizeAsync(string templateFolderPath)
		{
			return Task.Run(() =>
			{
				try
				{
					return _directoryInfoFactory.Create(templateFolderPath).GetDirectorySize();
				}
				catch { }

				return 0L;
			});
		}

		private long GetFileSizeForFile(string tscprojectFilePath)
		{
			try
			{
				// FileInfo.Length throws for a missing file, and the catch below turns that into
				// 0.
				return _fileInfoFactory.Create(tscprojectFilePath).Length;
			}
			catch { }

			return 0L;
		}
	}
}
