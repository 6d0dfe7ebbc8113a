using System;

namespace WPFCommonFiles.Helpers {
	/// <summary>
	/// Produces names that do not collide with existing entries by appending a number.
	/// </summary>
	public interface IUniqueNameCreator {
		/// <summary>
		/// Gets a unique directory given a path.
		/// If there is a collision with an existing folder name, the folder name will get
		/// a <space>number appended to the end. 
		/// Ex: "c:\\MyFolder" will be changed to "c:\\MyFolder 2" on the second iteration
		/// and to "c:\\MyFolder 3" on the third iteration, etc.
		/// </summary>
		/// <param name="directoryPath">Target directory path</param>
		/// <param name="folderExtensionToIgnore">Folder extension type that will be ignored</param>
		/// <returns>A unique directory name that is not already taken.</returns>
		string GetUniqueDirectory(string directoryPath, string folderExtensionToIgnore = null);

		string GetUniqueFileName(string filePath);
		/// <summary>
		/// hasCollision decides when a candidate is taken; appendingBeforeExtension places the
		/// number before the file extension by default.
		/// </summary>
		string GetUniqueNameByAppendingNumber(string initialName, Func<string, bool> hasCollision,
			bool appendingBeforeExtension = true);
	}
}
