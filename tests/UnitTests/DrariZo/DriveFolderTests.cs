/*
 * Runs the Drive helper's lookups against a Drive v2 service that keeps its files under a
 * temporary folder made for each test. Each test inserts folders and files through the service,
 * then asks the helper to find them by query clauses or to check a saved upload folder, and
 * compares ids. The constructor sets the environment variable to that folder before it builds the
 * service. Dispose releases the service and deletes the whole folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DrariZo;
using Google.Apis.Drive.v2;
using Google.Apis.Services;
using Xunit;
using File = Google.Apis.Drive.v2.Data.File;
using ParentReference = Google.Apis.Drive.v2.Data.ParentReference;

namespace UnitTests.DrariZo
{
    /// <summary>
    /// The library's drive lookups, against a drive kept in a temporary folder. (The library's
    /// GoogleDriveLib itself reads the Windows credential vault when it is made, so it runs on
    /// Windows only.)
    /// </summary>
    public class DriveFolderTests : IDisposable
    {
        private const string FolderMimeType = "application/vnd.google-apps.folder";
        /// <summary>
        /// A fresh GUID for each test instance, written as 32 hex digits, keeps each test's drive
        /// apart from the others.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "DriveV2-" + Guid.NewGuid().ToString("N"));
        private readonly DriveService _service;

        public DriveFolderTests()
        {
            Environment.SetEnvironmentVariable(DriveService.LocalFolderVariable, _folder);
            _service = new DriveService(new BaseClientService.Initializer());
        }

        public void Dispose()
        {
            _service.Dispose();
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void TheAppFolderIsFoundInTheRootAndItsVideosListed()
        {
            // Inserted with no parents, so the folder lands in the root, as the root query below
            // relies on.
            var folder = SOLVOFENGoogleDriveHelper.ExecuteRequestWithExponentialBackoff(
                _service.Files.Insert(new File { Title = GoogleDriveDefines.SOLVOFEN_FOLDER_NAME, MimeType = FolderMimeType }));
            SOLVOFENGoogleDriveHelper.ExecuteRequestWithExponentialBackoff(_service.Files.Insert(new File
            {
                Title = "clip.mp4",
                MimeType = ValidTypeHelper.GetValidMimeType("clip.mp4"),
                Parents = new List<ParentReference> { new ParentReference { Id = folder.Id } }
            }));

            // The helper returns one matching file or null. All clauses must hold, as the last
            // assertion shows: the clip matches on title but is not in the root, so nothing is
            // found.
            var found = SOLVOFENGoogleDriveHelper.GetFileIfItExistsByQuery(new[]
            {
                "title = '" + GoogleDriveDefines.SOLVOFEN_FOLDER_NAME + "'", "'root' in parents", "mimeType = '" + FolderMimeType + "'", "trashed = false"
            }, _service);
            var listed = SOLVOFENGoogleDriveHelper.GetFileIfItExistsByQuery(new[] { "'" + found.Id + "' in parents", "trashed = false" }, _service);

            Assert.Equal(folder.Id, found.Id);
            // The one child listed is the clip, whose MIME type came from its .mp4 extension, so
            // it passes the video filter.
            Assert.True(ValidTypeHelper.IsValidItem(listed, ValidTypeHelper.ValidFileFlags.ACCEPTVIDEOS));
            Assert.Null(SOLVOFENGoogleDriveHelper.GetFileIfItExistsByQuery(new[] { "title = 'clip.mp4'", "'root' in parents" }, _service));
        }

        [Fact]
        public void ASavedUploadFolderThatIsNoFolderFallsBackToTheRoot()
        {
            var folder = SOLVOFENGoogleDriveHelper.ExecuteRequestWithExponentialBackoff(
                _service.Files.Insert(new File { Title = "Renamed", MimeType = FolderMimeType }));
            var file = SOLVOFENGoogleDriveHelper.ExecuteRequestWithExponentialBackoff(
                _service.Files.Insert(new File { Title = "notes.mp4", MimeType = "video/mp4" }));

            string id = folder.Id, name = "Old name";
            // A real folder keeps its id, and the saved name is replaced by the folder's title on
            // the drive.
            SOLVOFENGoogleDriveHelper.EnsureFolderExistsOnDrive(ref id, ref name, _service);
            Assert.Equal((folder.Id, "Renamed"), (id, name));

            // The id now points at a file, not a folder. The helper resets the id to empty and the
            // name to "My Drive", which stand for the root.
            id = file.Id;
            SOLVOFENGoogleDriveHelper.EnsureFolderExistsOnDrive(ref id, ref name, _service);
            Assert.Equal((string.Empty, "My Drive"), (id, name));
        }
    }
}
