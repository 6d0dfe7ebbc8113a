using System;
using System.Collections.Generic;
using Google.Apis.Drive.v2;
using Google.Apis.Auth.OAuth2;
using Google.Apis.Drive.v2.Data;
using System.Net.Http;
using System.Threading;
using System.Net;
using System.IO;
using Google.Apis.Upload;
using Google.Apis.Util.Store;
using Microsoft.Win32;
using Google.Apis.Services;
using File = Google.Apis.Drive.v2.Data.File;

namespace DrariZo
{
    public static class SOLVOFENGoogleDriveHelper
    {
        public static T ExecuteRequestWithExponentialBackoff<T>(DriveBaseServiceRequest<T> genericReq)
        {
            // On an HTTP error other than 403, wait: (2^n) + random_number_milliseconds seconds, where n=0, 1, 2, ..;
            // after the 5th failure give up.
            Random rand = new Random();
            // n counts failures; the waits are about 1, 2, 4, 8 and 16 seconds plus up to one
            // random second.
            int n = 0;
            for (; ; )
            {
                try
                {
                    return genericReq.Execute();
                }
                catch (Google.GoogleApiException e) when (e.HttpStatusCode != HttpStatusCode.Forbidden)
                {
                    // A 403 is not caught here, so it reaches the caller at once without a retry.
                    Thread.Sleep((1 << n) * 1000 + rand.Next(1000+1));
                }
                // The fifth failure throws TimeoutException right after its wait, without a sixth
                // attempt.
                if (++n >= 5)
                    throw new System.TimeoutException();
            }
        }

        /// <summary>
        /// Check that a given id / name combination is (still) a valid folder, updates both.
        /// </summary>
        /// <param name="Id">Folder's Google ID</param>
        /// <param name="Name">Human readable name of folder</param>
        /// <param name="service">Drive service</param>
        static public void EnsureFolderExistsOnDrive(ref string Id, ref string Name, DriveService service)
        {
            File file = null;
            if (!string.IsNullOrEmpty(Id))
            {
                FilesResource.GetRequest folderByIdRequest = service.Files.Get(Id);
                // Any failure, including a timeout or a 403, leaves file null and so falls back to
                // the root.
                try
                {
                    file = ExecuteRequestWithExponentialBackoff(folderByIdRequest);
                }
                catch
                {
                }
            }
            // A missing, trashed or non-folder item resets to the drive root, shown as an empty Id
            // with the name My Drive.
            if (file == null || (file.Labels.Trashed.HasValue && file.Labels.Trashed.Value) || !IsFolder(file.MimeType))
            {
                Id = string.Empty;
                Name = "My Drive";
            }
            else
                Name = file.Title;
        }

        /// <summary>
        /// Execute a drive service query of form (a and b and c).
        /// </summary>
        /// <param name="criteria">A list of search strings, e.g. "title = '" + name + "'"</param>
        /// <param name="service">The drive service to execute the resulting command on</param>
        /// <returns>The first file matching the search strings, or null if not found.</returns>
        static public File GetFileIfItExistsByQuery(string[] criteria, DriveService service)
        {
            string q = string.Empty;
            for (int x = 0; x < criteria.Length; x++)
            {
                q += criteria[x];
                // Terms are joined with " and " and not escaped, so callers must quote values
                // themselves.
                if (x + 1 < criteria.Length) q += " and ";
            }
            FilesResource.ListRequest listRequest = service.Files.List();
            listRequest.Q = q;
            FileList fileList = null;
            try
            {
                fileList = ExecuteRequestWithExponentialBackoff(listRequest);
            }
            catch
            {
                fileList = null;
            }
            // Only the first match is returned; a failed request counts the same as no match.
            if (fileList != null && fileList.Items.Count > 0) return fileList.Items[0];
            return null;
        }
        public static bool IsFolder(string strGoogleMimeType)
        {
            // Exact, case-sensitive comparison, unlike the Contains test in ValidTypeHelper; a
            // null mime type throws.
            return (strGoogleMimeType.CompareTo("application/vnd.google-apps.folder") == 0);
        }
        public static string ReadRegistryStringValue(string strPath, string strKeyname)
        {
            // GetValue returns null when the key path does not exist and the default when only the
            // value is missing; both become an empty string.
            object strValue = Registry.GetValue(strPath, strKeyname, string.Empty);
            if (strValue == null) 
                return string.Empty;
            return strValue.ToString();
        }
    }
}
