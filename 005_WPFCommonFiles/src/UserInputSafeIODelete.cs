/*
 * Deletes directories through injected file-system wrappers, clearing read-only attributes down
 * the whole tree first. On failure, it asks the user through a modal dialog whether to try again.
 * DeleteDirectory calls RemoveReadOnlyRecursively before deleting. The recursive walk logs and
 * swallows its own errors, so a problem there does not stop the delete attempt. Each retry answer
 * re-enters DeleteDirectory, so the dialog repeats until the delete succeeds or the user declines.
 */
using System;
using System.IO;
using SystemInterface.IO;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFElementsRes.Properties;
using SharedManagedTypes.Logging;

namespace WPFCommonFiles;

public class UserInputSafeIODelete : ISafeIODelete
{
    private readonly IDirectory _directory;
    private readonly IDirectoryInfoFactory _directoryInfoFactory;
    private readonly IReusableDialogWrapper _reusableDialogWrapper;
    private readonly IErrorLogger _errorLogger;

    /// <summary>
    /// All four dependencies are required; any null argument throws ArgumentNullException here.
    /// </summary>
    public UserInputSafeIODelete(IDirectory directory, IDirectoryInfoFactory directoryInfoFactory,
        IReusableDialogWrapper reusableDialogWrapper, IErrorLogger errorLogger)
    {
        _directory = directory ?? throw new ArgumentNullException(nameof(directory));
        _directoryInfoFactory =
            directoryInfoFactory ?? throw new ArgumentNullException(nameof(directoryInfoFactory));
        _reusableDialogWrapper = reusableDialogWrapper ??
                                 throw new ArgumentNullException(nameof(reusableDialogWrapper));
        _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
    }

    public void RemoveReadOnlyRecursively(string directoryPath)
    {
        // A missing path is not treated as an error and returns without logging.
        if (!_directory.Exists(directoryPath))
        {
            return;
        }

        try
        {
            IDirectoryInfo topInfo = _directoryInfoFactory.Create(directoryPath);

            if ((topInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                topInfo.Attributes &= ~FileAttributes.ReadOnly;
            }

            // Only files directly in this directory are handled here; deeper files are reached
            // through the recursive calls below.
            foreach (IFileInfo fileInfo in topInfo.GetFiles("*", SearchOption.TopDirectoryOnly))
            {
                if ((fileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    fileInfo.Attributes &= ~FileAttributes.ReadOnly;
                }
            }

            // Each subdirectory gets its own call with its own catch, so an error deep in the tree
            // is logged for that directory and its siblings are still processed.
            foreach (IDirectoryInfo subDirInfo in topInfo.GetDirectories("*", SearchOption.TopDirectoryOnly))
            {
                RemoveReadOnlyRecursively(subDirInfo.FullName);
            }
        }
        catch (Exception exception)
        {
            _errorLogger.LogError("Error processing '" + directoryPath + "': " + exception.Message);
        }
    }

    public bool DeleteDirectory(string directory, bool recurse, bool showRetryDialog = true)
    {
        try
        {
            if (_directory.Exists(directory))
            {
                RemoveReadOnlyRecursively(directory);
                _directory.Delete(directory, recurse);
            }
        }
        catch
        {
            // With showRetryDialog false, any failure returns false at once; the retry call omits
            // the flag, so it defaults to true and the dialog can appear again.
            if (showRetryDialog && ShouldRetry(directory))
            {
                return DeleteDirectory(directory, recurse);
            }

            return false;
        }

        return true;
    }

    private bool ShouldRetry(string path)
    {
        // The boolean result of this modal dialog decides whether DeleteDirectory tries the delete
        // again.
        return _reusableDialogWrapper.ShowModal(
            "Camtasia Editor",
            string.Format(Resources.IDS_File_Cannot_Be_Deleted, path),
            Resources.IDS_Try_Again,
            Resources.IDS_Skip,
            MessageBoxContentImage.Warning);
    }
}
