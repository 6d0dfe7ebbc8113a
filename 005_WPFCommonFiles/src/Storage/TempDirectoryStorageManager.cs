/*
 * Creates working directories under the temp folder set in the native preferences. By default it
 * also remembers them, so that all of them can be deleted together later. The named overload
 * combines the configured folder with the given name. The parameterless overload uses a new GUID
 * as the name. The library variant builds a GUID folder under a base path from the caller and
 * always tracks it. All deletion goes through ISafeIODelete.
 */
using System;
using System.Collections.Generic;
using SystemInterface.IO;
using InteropDependencies.Registry;

namespace WPFCommonFiles.Storage
{
    public class TempDirectoryStorageManager : ITempDirectoryStorageManager
    {
        private readonly INativeConfigGate _nativeConfigGate;
        private readonly IDirectory _directory;
        private readonly ISafeIODelete _safeIODelete;

        /// <summary>
        /// HashSet&lt;string&gt; uses its default ordinal comparer, which is case-sensitive, so
        /// paths must match exactly as they were stored.
        /// </summary>
        private readonly HashSet<string> _trackedTempDirectories = new HashSet<string>();

        public TempDirectoryStorageManager(INativeConfigGate nativeConfigGate, IDirectory directory, ISafeIODelete safeIODelete)
        {
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
            _nativeConfigGate = nativeConfigGate ?? throw new ArgumentNullException(nameof(nativeConfigGate));
            _safeIODelete = safeIODelete ?? throw new ArgumentNullException(nameof(safeIODelete));
        }

        public string CreateDirectory(string directoryName, bool deleteWithAll = true)
        {
            // Path.Combine returns directoryName unchanged when it is rooted. For example,
            // "C:\Temp" combined with "SnagitSessions\" gives "C:\Temp\SnagitSessions\", while
            // "D:\X" stays "D:\X".
            var directoryPath = System.IO.Path.Combine(_nativeConfigGate.GetNativeConfigStringValue(NativeConfigType.PREFERENCES_TEMP_DIRECTORY), directoryName);

            return CreateThisDirectory(directoryPath, deleteWithAll);
        }

        public string CreateDirectory()
        {
            return CreateDirectory(Guid.NewGuid().ToString());
        }

        public void DeleteDirectory(string directoryPath)
        {
            // The tracking entry is dropped only when the delete reports success, so a failed
            // delete stays tracked and is tried again by DeleteAllCreatedDirectories.
            var folderWasDeleted = _safeIODelete.DeleteDirectory(directoryPath, true, true);
            if (folderWasDeleted && _trackedTempDirectories.Contains(directoryPath))
            {
                _trackedTempDirectories.Remove(directoryPath);
            }
        }

        public void DeleteAllCreatedDirectories(bool showRetryDialog = true)
        {
            // The tracked set is not changed here, so the paths remain listed after deletion.
            foreach (var directoryPath in _trackedTempDirectories)
            {
                _safeIODelete.DeleteDirectory(directoryPath, true, showRetryDialog);
            }
        }

        private string CreateThisDirectory(string directoryPath, bool deleteWithAll)
        {
            // An existing directory is reused as it is, with whatever it already contains.
            if (!_directory.Exists(directoryPath))
            {
                _directory.CreateDirectory(directoryPath);
            }

            if (deleteWithAll)
            {
                // Adding an existing path again does nothing, so creating the same directory twice
                // leaves it tracked once.
                _trackedTempDirectories.Add(directoryPath);
            }

            return directoryPath;
        }

        public string CreateLibraryTempDirectory(string libraryTempFolder)
        {
            // Each call makes a new GUID folder under the given base path, so two calls never
            // share a directory.
            return CreateThisDirectory(System.IO.Path.Combine(libraryTempFolder, Guid.NewGuid().ToString()), true);
        }
    }
}
