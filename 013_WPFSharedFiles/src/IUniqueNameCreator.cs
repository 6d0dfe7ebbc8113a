/*
 * Contract for choosing file and directory names that do not clash with existing ones.
 */
using System;

namespace WPFSharedFiles
{
    public interface IUniqueNameCreator
    {
        string GetUniqueDirectory(string directoryPath, string folderExtensionToIgnore = null);
        string GetUniqueFileName(string filePath);
        string GetUniqueFileName(string filePath, params string[] additionalDirectories);
        /// <summary>
        /// The hasCollision callback decides whether a name is taken. The flag sets whether the
        /// number goes before the extension.
        /// </summary>
        string GetUniqueNameByAppendingNumber(string initialName, Func<string, bool> hasCollision, bool appendingBeforeExtension = true);
    }
}
