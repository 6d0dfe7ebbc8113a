/*
 * Task-returning wrappers over IFile: each runs the synchronous call on the thread pool via
 * Task.Run, so the caller's thread is not blocked. Any exception from the call is stored in the
 * returned task and rethrown when it is awaited.
 */
using System.Threading.Tasks;
using SystemInterface.IO;

namespace WPFCommonFiles.FileExtensions
{
	public static class FileExtensions
	{
		public static Task CopyAsync(this IFile file, string sourceFileName, string destFileName)
		{
			return Task.Run(() => file.Copy(sourceFileName, destFileName));
		}

		public static Task CopyAsync(this IFile file, string sourceFileName, string destFileName, bool overwrite)
		{
			return Task.Run(() => file.Copy(sourceFileName, destFileName, overwrite));
		}

		public static Task DeleteAsync(this IFile file, string path)
		{
			return Task.Run(() => file.Delete(path));
		}

		public static Task WriteAllTextAsync(this IFile file, string fileName, string fileContents)
		{
			return Task.Run(() => file.WriteAllText(fileName, fileContents));
		} 
	}
}
