using System;
using WPFCommonFiles.Dialogs;

namespace WPFCamtasia.Library.Library30Upgrading
{
    /// <summary>
    /// Runs the 3.0 library migration with a progress dialog and reports the outcome through its
    /// events.
    /// </summary>
    public interface ILibrary30Migrator
    {
        /// <summary>
        /// Upgrades the legacy library from 3.0 to 5.0 format.
        /// </summary>
        void Upgrade30Library(ICamtasiaProgressDialog progressDialog);

        event EventHandler<string> MigrationSucceeded;
        event EventHandler MigrationFailed;
    }
}
