/*
 * Copies the shortcut file to its backup path, overwriting any earlier backup. A missing source
 * file, and system exceptions during the check or copy, are logged instead of thrown.
 */
using System;
using NeverTranslateNS;
using SystemInterface.IO;
using WPFCamtasia.Shortcuts;
using SharedManagedTypes.Logging;

namespace WPFCamtasia.FileAccessor;

public class Backupable : IBackupable
{
    private readonly IFile _file;
    private readonly IShortcutPathProvider _shortcutPathProvider;
    private readonly IErrorLogger _errorLogger;

    public Backupable(IFile file, IShortcutPathProvider shortcutPathProvider, IErrorLogger errorLogger)
    {
        _file = file ?? throw new ArgumentNullException(nameof(file));
        _shortcutPathProvider = shortcutPathProvider ?? throw new ArgumentNullException(nameof(shortcutPathProvider));
        _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
    }

    public void Backup()
    {
        try
        {
            if (_file.Exists(_shortcutPathProvider.FilePath))
            {
                _file.Copy(_shortcutPathProvider.FilePath, _shortcutPathProvider.BackupFilePath, true);
            }
            else
            {
                _errorLogger.LogError(NeverTranslateClass.NeverTranslate($"Unable to backup file, {_shortcutPathProvider.FilePath} does not exist!"));
            }
        }
        catch (SystemException e)
        {
            // Only SystemException subclasses, such as I/O and access errors, are caught here; any
            // other exception reaches the caller.
            _errorLogger.LogError(NeverTranslateClass.NeverTranslate($"Unable to backup file from '{_shortcutPathProvider.FilePath}'. More info: {e.Message}"));
        }
    }
}
