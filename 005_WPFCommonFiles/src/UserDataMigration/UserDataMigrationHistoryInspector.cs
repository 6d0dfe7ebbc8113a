/*
 * Records one-time user data migrations as marker files on disk. Each migration name maps to a
 * ".txt" file of that name inside the migration folder that the program info gate reports.
 * HasMigrated only checks that the marker exists, and MarkMigrated creates it. The folder is
 * queried again on every call, so both methods agree only while the gate keeps returning the same
 * folder.
 */
using System;
using System.Globalization;
using System.IO;
using InteropDependencies.ApplicationInfo;
using SharedManagedTypes.UserDataMigration;
using IFile = SystemInterface.IO.IFile;

namespace WPFCommonFiles.UserDataMigration
{
    public class UserDataMigrationHistoryInspector : IUserDataMigrationHistoryInspector
    {
        #region Constants

        private const string VerificationFilePathFormatter = "{0}.txt";

        #endregion

        #region Constructors

        public UserDataMigrationHistoryInspector(IProgramInfoGate programInfoGate, IFile file)
        {
            _programInfoGate = programInfoGate ?? throw new ArgumentNullException(nameof(programInfoGate));
            _file = file ?? throw new ArgumentNullException(nameof(file));
        }

        #endregion

        #region IUserDataMigrationHistoryInspector

        public bool HasMigrated(string migrationName)
        {
            var fullFilePath = GetFullFilePath(migrationName);
            return _file.Exists(fullFilePath);
        }

        public void MarkMigrated(string migrationName)
        {
            var fullFilePath = GetFullFilePath(migrationName);
            // The marker's content is never read, only its existence, so the stream is disposed at
            // once to release the file handle.
            _file.Create(fullFilePath).Dispose();
        }

        #endregion

        private string GetFullFilePath(string migrationName)
        {
            var migrationFolder = _programInfoGate.GetMigrationFolder();
            var fullFilePath = Path.Combine(migrationFolder, migrationName);

            // Example: folder "C:\Mig" and name "Fonts" give "C:\Mig\Fonts.txt"; the invariant
            // culture keeps the path independent of the user's locale.
            return string.Format(CultureInfo.InvariantCulture, VerificationFilePathFormatter, fullFilePath);
        }

        #region Member Variables

        private readonly IProgramInfoGate _programInfoGate;
        private readonly IFile _file;

        #endregion
    }
}
