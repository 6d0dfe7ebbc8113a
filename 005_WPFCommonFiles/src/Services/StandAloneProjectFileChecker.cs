/*
 * Decides whether a project file is standalone by testing whether the name of the folder that
 * directly contains it has a valid project extension. For a path a/b/Name.ext/file, only the
 * folder name Name.ext is tested.
 */
using System;
using SystemInterface.IO;
using WPFCommonFiles.Project;

namespace WPFCommonFiles.Services
{
	public class StandAloneProjectFileChecker : IStandAloneProjectFileChecker
	{
		private readonly IDirectoryInfoFactory _directoryInfoFactory;
		private readonly IPath _path;
		private readonly IOpenProjectHelper _openProjectHelper;

		public StandAloneProjectFileChecker(IDirectoryInfoFactory directoryInfoFactory, IPath path, IOpenProjectHelper openProjectHelper)
		{
			_directoryInfoFactory = directoryInfoFactory ?? throw new ArgumentNullException(nameof(directoryInfoFactory));
			_path = path ?? throw new ArgumentNullException(nameof(path));
			_openProjectHelper = openProjectHelper ?? throw new ArgumentNullException(nameof(openProjectHelper));
		}

		public bool IsStandAloneProjectFile(string projectFilePath)
		{
			try
			{
				var directoryName = _directoryInfoFactory.Create(_path.GetDirectoryName(projectFilePath)).Name;
				return _openProjectHelper.HasValidProjectExtension(directoryName);
			}
			catch { }

			return false;
		}
	}
}
