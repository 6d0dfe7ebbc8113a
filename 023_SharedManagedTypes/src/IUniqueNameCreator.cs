/*
 * Declares three ways to get a name that does not yet exist; the last one takes the caller's own
 * collision test as a predicate.
 */
using System;

namespace SharedManagedTypes
{
    public interface IUniqueNameCreator
    {
        string GetUniqueDirectory(string directoryPath, string folderExtensionToIgnore = null);
        string GetUniqueFileName(string filePath);
        string GetUniqueNameByAppendingNumber(string initialName, Func<string, bool> hasCollision, bool appendingBeforeExtension = true);
    }
}
