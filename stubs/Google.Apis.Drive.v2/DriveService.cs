// Stand-in for the Google Drive v2 client library: the Drive service, answered by a local folder instead of the network.
using System;
using System.Collections.Generic;
using Google.Apis.Services;

namespace Google.Apis.Drive.v2
{
    /// <summary>
    /// The Drive service. Its requests run through the served client library as usual, but the
    /// library's HTTP handler for this service is a local stand-in (<see cref="LocalDriveHandler"/>)
    /// that keeps files and folders in the folder named by the environment variable
    /// DRIVE_V2_LOCAL_FOLDER (default: LocalApplicationData/DriveV2Local); nothing goes to the
    /// network. Requests to other hosts through <see cref="BaseClientService.HttpClient"/> go on as
    /// usual.
    /// </summary>
    public class DriveService : BaseClientService
    {
        /// <summary>
        /// The environment variable that names the folder holding the drive's files.
        /// </summary>
        public const string LocalFolderVariable = "DRIVE_V2_LOCAL_FOLDER";

        /// <summary>
        /// The address the local handler answers; .localhost never leaves the machine.
        /// </summary>
        internal const string LocalBaseUri = "http://drive.localhost/";

        public DriveService(Initializer initializer)
            : base(UseLocalFolder(initializer))
        {
            Files = new FilesResource(this);
            About = new AboutResource(this);
            Permissions = new PermissionsResource(this);
        }

        public FilesResource Files { get; }

        public AboutResource About { get; }

        public PermissionsResource Permissions { get; }

        public override string Name => "drive";

        public override string BaseUri => LocalBaseUri + BasePath;

        public override string BasePath => "drive/v2/";

        public override IList<string> Features => new string[0];

        /// <summary>
        /// The folder of the local drive: the environment variable, or a folder under the user's
        /// local application data.
        /// </summary>
        public static string LocalFolder
        {
            get
            {
                var folder = Environment.GetEnvironmentVariable(LocalFolderVariable);
                return string.IsNullOrEmpty(folder)
                    ? System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DriveV2Local")
                    : folder;
            }
        }

        private static Initializer UseLocalFolder(Initializer initializer)
        {
            initializer.HttpClientFactory = new LocalDriveHttpClientFactory(new LocalDriveStore(LocalFolder, LocalBaseUri));
            return initializer;
        }

        /// <summary>
        /// The scopes a credential asks for.
        /// </summary>
        public static class Scope
        {
            /// <summary>
            /// Files the application created or opened.
            /// </summary>
            public const string DriveFile = "https://www.googleapis.com/auth/drive.file";
        }
    }
}
