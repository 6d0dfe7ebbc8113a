/*
 * Factory that builds an IProjectInternal as a ProjectInternalWrap over a new FileWrap, from a
 * project file path and a relative source path.
 */
using SystemWrapper.IO;

namespace WPFCommonFiles.Production
{
	public interface IProjectInternalCreator
	{
		IProjectInternal Create(string projectFilePath, string relativeSourcePath);
	}

	public class ProjectInternalWrapCreator : IProjectInternalCreator
	{
		public IProjectInternal Create(string projectFilePath, string relativeSourcePath)
		{
			return new ProjectInternalWrap(new FileWrap(), projectFilePath, relativeSourcePath);
		}
	}
}
