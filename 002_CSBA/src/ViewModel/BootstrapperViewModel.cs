/*
 * Declares enums for finish outcome, user-data choice, files-in-use handling and progress phases.
 * No member has an explicit value, so each member's value is its declaration position, starting at
 * zero.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System.Windows;
using CSBA.Interfaces;
using CSBA.DataTypes;
using System.Runtime.CompilerServices;

namespace CSBA.ViewModel
{
    public enum FinishState
    {
        Install,
        Modify,
        Repair,
        Uninstall,
        Cancel
    }

    public enum UserDataState
    {
        Keep,
        Delete
    }

    public enum FilesInUseOption
    {
        AutoClose,
        Ignore
    }

    /// <summary>
    /// Prepare is 0, so default(ProgressState) is Prepare.
    /// </summary>
    public enum ProgressState
    {
        Prepare,
        DownloadDotNet,
        InstallDotNet,
        InstallCamtasia,
        Modify,
        Repair,
        Uninstall,
        Cancel
    }
}
