/*
 * Wraps the Google Drive v2 API for a desktop client: OAuth sign-in, listing items, uploading and
 * downloading files, and keeping an app folder as the default upload target. Sign-in runs
 * RequestUserAuthorization to build the consent URL, then ObtainAccessToken with the callback URL,
 * which exchanges the code and calls LoadAccessToken. A saved token loaded in Initialize lets a
 * caller go to LoadAccessToken directly. LoadAccessToken creates _Service, which every later Drive
 * request needs. Most methods return false on failure and leave the exception for GetError through
 * VerifyAction. Uploads and downloads share _progress, _cancel and _fileBytesTotal, so these
 * fields hold the state of one transfer at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Google.Apis.Auth.OAuth2;
using Google.Apis.Auth.OAuth2.Responses;
using Google.Apis.Auth.OAuth2.Flows;
using Google.Apis.Drive.v2;
using Google.Apis.Drive.v2.Data;
using Google.Apis.Util.Store;
using Google.Apis.Services;
using Google.Apis.Upload;
using Google.Apis.Download;
using Newtonsoft.Json;
using System.Net.Http;
using System.Threading;

namespace DrariZo
{
    public class GoogleDriveLib
    {
        /// <summary>
        /// Created only in LoadAccessToken, so no Drive request can succeed before a token has
        /// loaded.
        /// </summary>
        private DriveService _Service;
        private UserCredential _UserCredential;
        private IAuthorizationCodeFlow _AuthCodeFlow;

        private GoogleCredentials _Credentials;
        /// <summary>
        /// Comes from the stored credentials or from the code exchange. It stays null when neither
        /// has happened, and LoadAccessToken then returns false.
        /// </summary>
        private TokenResponse _Token;
        private SOLVOFENFolderConfig _FolderConfig;
        private IProgress _progress;
        /// <summary>
        /// A new one is made for each transfer, and CheckCancel cancels it when the progress sink
        /// reports that the user cancelled.
        /// </summary>
        private CancellationTokenSource _cancel;
        private FileStream _fileStream;
        private GoogleDrivePrivacySetting _filePermission;
        /// <summary>
        /// Byte size of the current transfer. It is the divisor for percent progress and the amount
        /// SpaceAvailableForUpload needs free.
        /// </summary>
        private long _fileBytesTotal;
        /// <summary>
        /// Only UploadFile and GetItems clear this field, so GetError can return a failure left
        /// over from an earlier call.
        /// </summary>
        private Exception _error;
        private IList<DriveItem> _listOfItems;

        /// <summary>
        /// Turns any exception from the call into a false result and keeps the exception in _error.
        /// On success, _error is left as it was. Exceptions thrown while blocking on a task's
        /// Result arrive wrapped in an AggregateException.
        /// </summary>
        private bool VerifyAction(Action call)
        {
            try
            {
                call();
            }
            catch (Exception ex)
            {
                _error = ex;
                return false;
            }
            return true;
        }

        private string _authUri = string.Empty;
        private string _userName = string.Empty;
        private string _eMail = string.Empty;
        private string _uploadURL = string.Empty;
        private string _redirectURI = string.Empty;

        public GoogleDriveLib(string strRegRoot, string strClientId, string strClientSecret, string strRedirectURI)
        {
            Initialize(strRegRoot, strClientId, strClientSecret, strRedirectURI);
        }

        private bool Initialize(string strReg, string strClientId, string strClientSecret, string strRedirectURI)
        {
            // The same two scopes are needed again by the scope check in LoadAccessToken.
            _AuthCodeFlow = new GoogleAuthorizationCodeFlow(new GoogleAuthorizationCodeFlow.Initializer
            {
                ClientSecrets = new ClientSecrets
                {
                    ClientId = strClientId,
                    ClientSecret = strClientSecret
                },
                Scopes = new[] { GoogleDriveDefines.GOOGLEDRIVE_FILE_SCOPE, GoogleDriveDefines.EMAIL_SCOPE }
            });

            // Example: strReg Software\X gives HKEY_CURRENT_USER\Software\X\Google.
            string strFolderConfigPath = $"{"HKEY_CURRENT_USER"}\\{strReg}\\{"Google"}";
            _FolderConfig = new SOLVOFENFolderConfig(strFolderConfigPath);
            _Credentials = new GoogleCredentials(new WinCred(), new CredentialSerializer());
            _redirectURI = strRedirectURI;

            // When no complete saved credential loads, _Token stays null and the user has to go
            // through the consent flow.
            if (_Credentials.Load())
            {
                _Token = new TokenResponse()
                {
                    AccessToken = _Credentials.AccessToken,
                    IssuedUtc = _Credentials.AccessTokenIssueDateUtc,
                    RefreshToken = _Credentials.RefreshToken,
                    Scope = _Credentials.Scope
                };
            }

            // Always true: having no saved token is not a failure here.
            return true;
        }

        public bool RequestUserAuthorization(ref string strURL)
        {
            var codeRequest = _AuthCodeFlow.CreateAuthorizationCodeRequest(_redirectURI);

            // The URL is also kept in _authUri so GetUserAuthorizationURL can hand the same URL
            // back later.
            _authUri = strURL = codeRequest.Build().ToString();

            return true;
        }

        public bool IsAuthenticated()
        {
            // Checks only that the tokens are present locally. No request is made, so an expired
            // or revoked token still counts as signed in.
            return _Credentials != null && !string.IsNullOrEmpty(_Credentials.AccessToken) && !string.IsNullOrEmpty(_Credentials.RefreshToken);
        }

        public bool GetUserAuthorizationURL(ref string strURL)
        {
            strURL = _authUri;

            return !string.IsNullOrEmpty(_authUri);
        }

        public bool GetUserName(ref string strUserName)
        {
            About aboutInfo = null;

            bool bOk = VerifyAction(() =>
            {
                // If LoadAccessToken has not run, _Service is null. The exception that follows is
                // caught and the method returns false.
                var aboutRequest = _Service.About.Get();
                aboutInfo = SOLVOFENGoogleDriveHelper.ExecuteRequestWithExponentialBackoff(aboutRequest);
            });

            // A successful call with a null response leaves strUserName as it was but still
            // returns true.
            if (bOk && aboutInfo != null)
            {
                strUserName = aboutInfo.Name;
            }

            return bOk;
        }

        public bool GetUserEMail(ref string strUserEMail)
        {
            // This is the cached value set by ObtainUserEMail, and it is empty until
            // LoadAccessToken has reached that step.
            strUserEMail = _eMail;

            return true;
        }

        public bool GetUploadURL(ref string strURL)
        {
            // Set from the uploaded file's link in Upload_Response_Received, and empty until an
            // upload gets a response.
            strURL = _uploadURL;

            return true;
        }

        public bool StartsWithCallbackURL(string strURL)
        {
            // ObtainAccessToken uses this test to reject any URL that is not the OAuth redirect.
            return strURL.StartsWith(_redirectURI);
        }

        public bool ClearAccessToken()
        {
            // The revoke task is started but not waited on, and the local credentials are cleared
            // straight after, whatever its outcome.
            _UserCredential.RevokeTokenAsync(CancellationToken.None);

            if (_Credentials != null)
                _Credentials.Clear();

            return true;
        }

        public bool LoadAccessToken()
        {
            // The key "me" and _Token go to the library credential, which then signs every request
            // made through _Service.
            _UserCredential = new UserCredential(_AuthCodeFlow, "me", _Token);

            bool bOk = false;
            VerifyAction(() =>
            {
                // The refresh gets a current access token from the refresh token. Any exception
                // leaves bOk false, so the method returns false.
                bOk = _UserCredential.RefreshTokenAsync(CancellationToken.None).Result;
            });

            if (!bOk)
            {
                return false;
            }

            // Scope is one space-separated string, so Contains looks for each required scope as a
            // substring. A token missing either scope is revoked and cleared, which forces a new
            // consent.
            if ((_Token == null) || (_Token.Scope == null) || !_Token.Scope.Contains(GoogleDriveDefines.GOOGLEDRIVE_FILE_SCOPE) || !_Token.Scope.Contains(GoogleDriveDefines.EMAIL_SCOPE))
            {
                ClearAccessToken();

                return false;
            }


            _Service = new DriveService(new BaseClientService.Initializer()
            {
                HttpClientInitializer = _UserCredential
            });

            // These values are copied back and persisted so the next Initialize can load the token
            // without a new consent.
            _Credentials.AccessToken = _Token.AccessToken;
            _Credentials.AccessTokenIssueDateUtc = _Token.IssuedUtc;
            _Credentials.RefreshToken = _Token.RefreshToken;
            _Credentials.Scope = _Token.Scope;
            _Credentials.Persist();

            About aboutInfo = null;
            
            if (!VerifyAction(() =>
            {
                var aboutRequest = _Service.About.Get();
                aboutInfo = SOLVOFENGoogleDriveHelper.ExecuteRequestWithExponentialBackoff(aboutRequest);
            }))
            {
                return false;
            }
            _userName = aboutInfo?.Name;

            // This has to come after the DriveService is created, because the userinfo request
            // goes through _Service.HttpClient.
            if (!ObtainUserEMail())
            {
                return false;
            }

            // This step needs _eMail from ObtainUserEMail, which is why it comes last.
            _FolderConfig.SetCurrentUserIdentifier(_eMail);
            return true;
        }

        public bool ObtainAccessToken(string strURL)
        {
            if (!StartsWithCallbackURL(strURL))
            {
                return false;
            }

            if (strURL.Contains("error"))
            {
                return false;
            }

            // Skips the question mark and the five characters that follow it, taking the text up
            // to the next query parameter as the code.
            string strAccessCode = strURL.Substring(strURL.IndexOf("?") + 6);
            // Example: a callback ending in ?code=abc&scope=x leaves abc&scope=x after the skip,
            // and this cut reduces it to abc.
            if (strAccessCode.Contains("&"))
                strAccessCode = strAccessCode.Substring(0, strAccessCode.IndexOf("&"));
            bool bOk = VerifyAction(() =>
            {
                // The exchange is given an empty user ID. Its token replaces _Token, which
                // LoadAccessToken then refreshes, checks and saves.
                _Token = _AuthCodeFlow.ExchangeCodeForTokenAsync(string.Empty, strAccessCode, _redirectURI, CancellationToken.None).Result;
            });

            return bOk && LoadAccessToken();
        }

        public bool ObtainUserEMail()
        {
            HttpResponseMessage response = null;

            return VerifyAction(() =>
            {
                // Sent through the service's HttpClient so the request carries the user's access
                // token.
                response = _Service.HttpClient.GetAsync("https://www.googleapis.com/oauth2/v3/userinfo").Result;
                UserEMailJSonResponse data = JsonConvert.DeserializeObject<UserEMailJSonResponse>(response.Content.ReadAsStringAsync().Result);
                // Any failure here, including a body that decodes to null, leaves _eMail unchanged
                // and makes the method return false.
                _eMail = data.email;
            });
        }

        public bool SpaceAvailableForUpload()
        {
            About about = null;

            if (!VerifyAction(() =>
                {
                    var aboutRequest = _Service.About.Get();
                    about = SOLVOFENGoogleDriveHelper.ExecuteRequestWithExponentialBackoff(aboutRequest);
                }))
            {
                return false;
            }

            if(about == null)
            {
                return false;
            }

            long spaceRequired = _fileBytesTotal;
            // If either quota is null the difference is null, and comparing a long with null gives
            // false, so the method reports no space. Example: a total of 15,000 and 14,000 used
            // leave 1,000, which fits a 900-byte file.
            long? spaceAvailable = about.QuotaBytesTotal - about.QuotaBytesUsed;

            return spaceRequired <= spaceAvailable;
        }

        public bool UploadFile(string strPath, string strTitle, string strFolderID, IProgress pProgress, GoogleDrivePrivacySetting eFilePermission, ref bool bNoSpaceAvailable)
        {
            _progress = pProgress;
            _filePermission = eFilePermission;
            _error = null;

            var body = new Google.Apis.Drive.v2.Data.File();
            body.Title = strTitle;
            body.MimeType = ValidTypeHelper.GetValidMimeType(strPath);

            // see if folder exists
            string tempName = string.Empty;
            // strFolderID is passed by ref, so the parent used below is whatever value the helper
            // leaves in it. An empty value uploads the file with no parent set.
            bool bValid = VerifyAction(() => SOLVOFENGoogleDriveHelper.EnsureFolderExistsOnDrive(ref strFolderID, ref tempName, _Service));

            if (!bValid)
                return false;

            if (!String.IsNullOrEmpty(strFolderID))
            {
                var parentRef = new ParentReference();
                parentRef.Id = strFolderID;
                var parentRefCollection = new List<ParentReference> { parentRef };
                body.Parents = parentRefCollection;
            }

            var fileInfo = new System.IO.FileInfo(strPath);
            // The size must be set before the space check, which compares against it, and it is
            // also the progress divisor.
            _fileBytesTotal = fileInfo.Length;

            if(!SpaceAvailableForUpload())
            {
                // This code only ever sets the flag to true and never clears it. It lets the
                // caller tell a full drive apart from other failures.
                bNoSpaceAvailable = true;
                bValid = false;
            }
            else
            {
                _fileStream = new System.IO.FileStream(strPath, System.IO.FileMode.Open, System.IO.FileAccess.Read);

                bValid = VerifyAction(() =>
                {
                    var insertRequest = _Service.Files.Insert(body, _fileStream, ValidTypeHelper.GetValidMimeType(strPath));
                    // Chunks are 256 KiB, the unit that resumable upload chunks must be a multiple
                    // of.
                    insertRequest.ChunkSize = 256 * 1024;
                    insertRequest.ProgressChanged += Upload_ProgressChanged;
                    // When the response arrives, the handler records the file's link and applies
                    // the chosen sharing setting, once the file exists on the drive.
                    insertRequest.ResponseReceived += Upload_Response_Received;

                    _cancel = new CancellationTokenSource();

                    var uploadAsync = insertRequest.UploadAsync();

                    // Blocks until the upload ends. A cancel from CheckCancel throws
                    // OperationCanceledException here, and VerifyAction records it as the failure.
                    uploadAsync.Wait(_cancel.Token);

                    if (uploadAsync.Result != null)
                    {
                        // The result's exception is copied into _error even after a successful
                        // upload. Only a Failed status is rethrown so that VerifyAction returns
                        // false.
                        _error = uploadAsync.Result.Exception;
                        if (uploadAsync.Result.Status == UploadStatus.Failed)
                            throw _error ?? new InvalidOperationException("Upload failed.");
                    }
                });
            }

            fileInfo = null;
            
            // The stream is closed on both the upload path and the no-space path. On the no-space
            // path it is still null, left that way by the previous call.
            if(_fileStream != null)
            {
                _fileStream.Close();
            }
            _fileStream = null;

            return bValid;
        }

        public bool CheckIfSOLVOFENFolderExists()
        {
            // A registry flag skips the Drive query once the folder has been found or created.
            if (_FolderConfig.HasCreatedSOLVOFENFolderBefore())
            {
                return true;
            }

            // Matches a non-trashed folder with the app folder title directly under the root. A
            // folder with that title inside a subfolder is not found.
            string[] search_criteria = {"title = '" + "ObsaDex Camtasia" + "'",
                                        "'root' in parents",
                                        "mimeType = 'application/vnd.google-apps.folder'",
                                        "trashed = false"};

            Google.Apis.Drive.v2.Data.File file = null;
            bool bOk = VerifyAction(() => file = SOLVOFENGoogleDriveHelper.GetFileIfItExistsByQuery(search_criteria, _Service));

            // A failed query and a folder that is not there both end in false.
            if (bOk && (file != null))
            {
                _FolderConfig.SetCreatedSOLVOFENFolder();
                _FolderConfig.SetCurrentFolder(file.Title, file.Id);
                return true;
            }

            return false;
        }

        public bool CreateSOLVOFENFolder()
        {
            // False here means the folder already exists, not that creation failed.
            if (CheckIfSOLVOFENFolderExists())
            {
                return false;
            }

            var body = new Google.Apis.Drive.v2.Data.File();
            body.Title = "ObsaDex Camtasia";
            body.MimeType = "application/vnd.google-apps.folder";

            Google.Apis.Drive.v2.Data.File solvofenFolder = null;

            bool bOk = VerifyAction(() =>
            {
                var insertRequest = _Service.Files.Insert(body);
                solvofenFolder = SOLVOFENGoogleDriveHelper.ExecuteRequestWithExponentialBackoff(insertRequest);
            });

            if (!bOk || solvofenFolder == null || string.IsNullOrEmpty(solvofenFolder.Id))
            {
                return false;
            }

            // The new folder is kept private, so each uploaded file is shared only by its own
            // privacy setting.
            SetPermission(solvofenFolder.Id, GoogleDrivePrivacySetting.GOOGLEDRIVE_Private);
            // The flag is written only after a folder with an ID comes back, so a failed insert
            // leaves it unset and the next call tries again.
            _FolderConfig.SetCreatedSOLVOFENFolder();
            _FolderConfig.SetCurrentFolder(solvofenFolder.Title, solvofenFolder.Id);

            return true;
        }

        public void GetCurrentFolder(ref string strFolderName, ref string strFolderID)
        {
            // The values are copied to locals because a lambda cannot capture ref parameters. If
            // an exception occurs, the caller gets whatever the folder config left in the locals.
            string strFolderNameTemp = strFolderName;
            string strFolderIDTemp = strFolderID;

            VerifyAction(() => _FolderConfig.GetCurrentFolder(ref strFolderNameTemp, ref strFolderIDTemp, _Service));

            strFolderName = strFolderNameTemp;
            strFolderID = strFolderIDTemp;
        }

        public bool SetCurrentFolder(string strFolderName, string strFolderID)
        {
            _FolderConfig.SetCurrentFolder(strFolderName, strFolderID);

            return true;
        }

        public bool GetIsShared(Google.Apis.Drive.v2.Data.File file)
        {
            // A shared-with-me date, or an access type for the current user other than a plain
            // user (such as anyone or domain), counts as shared without making a request.
            if (file.SharedWithMeDateDateTimeOffset.HasValue || (file.UserPermission.Type != "user"))
                return true;

            // Without a user name from LoadAccessToken there is nothing to compare permission
            // names against, so the item is treated as not shared.
            if (string.IsNullOrEmpty(_userName))
                return false;

            Google.Apis.Drive.v2.Data.PermissionList permissions = null;
            bool bOk = VerifyAction(() =>
            {
                var permissionsRequest = _Service.Permissions.List(file.Id);
                // Only the names are fetched, since they are all the loop below compares.
                permissionsRequest.Fields = "items(name)";
                permissions = SOLVOFENGoogleDriveHelper.ExecuteRequestWithExponentialBackoff(permissionsRequest);
            });

            if (!bOk)
                return false;

            // verify we are in control.  There is no "IsOwned" param
            foreach (var permission in permissions.Items)
            {
                // Any permission name other than the current user's means someone else has access
                // to the item.
                if (permission.Name != _userName)
                {
                    return true;
                }
            }

            return false;
        }

        public bool GetItems(string strQuery, bool filterInvalidFiles)
        {
            FilesResource.ListRequest listRequest = null;
            _error = null;

            VerifyAction(() =>
            {
                listRequest = _Service.Files.List();
                // Example: "'abc' in parents" becomes "'abc' in parents and trashed = false", and
                // an empty query becomes "trashed = false".
                strQuery += String.IsNullOrEmpty(strQuery) ? "trashed = false" : " and trashed = false";
                listRequest.Q = strQuery;
                // Each response is limited to the fields read in the loop below.
                listRequest.Fields = "items(id,title,mimeType,modifiedDate,downloadUrl,userPermission,fileExtension,fileSize,sharedWithMeDate,exportLinks)";
            });

            // The list is replaced on every call. After an early false return, it holds the items
            // from the pages already read.
            _listOfItems = new List<DriveItem>();

            do
            {
                Google.Apis.Drive.v2.Data.FileList files = null;
                bool bOk = VerifyAction(() => files = SOLVOFENGoogleDriveHelper.ExecuteRequestWithExponentialBackoff(listRequest));

                if (!bOk || files == null)
                {
                    return false;
                }

                foreach (var file in files.Items)
                {
                    string strExportURL = string.Empty;
                    string strExportExt = string.Empty;
                    ValidTypeHelper.GetValidExportInfo(file.ExportLinks, ref strExportURL, ref strExportExt);

                    // With filtering on, a file is kept if its type is valid or if it has an
                    // export link, such as a native document that can only be fetched through
                    // export.
                    if (!filterInvalidFiles || ValidTypeHelper.IsValidItem(file, ValidTypeHelper.ValidFileFlags.ACCEPTALL) || !String.IsNullOrEmpty(strExportURL))
                    {
                        bool bIsFolder = SOLVOFENGoogleDriveHelper.IsFolder(file.MimeType);
                        string strName = file.Title;
                        string strID = file.Id;
                        string strExtension = String.IsNullOrEmpty(file.FileExtension) ? strExportExt : file.FileExtension;
                        string strURL = String.IsNullOrEmpty(file.DownloadUrl) ? strExportURL : file.DownloadUrl;
                        bool bFolder = bIsFolder;
                        // The shared check runs only for folders, so files cost no permissions
                        // request. A failure inside it also sets _error, and GetItems then returns
                        // false even though the list is filled.
                        bool bSharedWithMe = bIsFolder && GetIsShared(file);

                        // A missing size becomes -1, and a missing modified date becomes the
                        // current time.
                        DriveItem item = new DriveItem(strName, strID, strExtension, strURL, bFolder, bSharedWithMe, file.FileSize ?? -1, file.ModifiedDateDateTimeOffset ?? DateTimeOffset.Now);
                        _listOfItems.Add(item);
                    }
                }

                // The last page has an empty NextPageToken, which ends the loop.
                listRequest.PageToken = files.NextPageToken;
            } while (!String.IsNullOrEmpty(listRequest.PageToken));

            // Cleared at the start, so only an error raised during this listing reports failure.
            return _error == null;
        }

        public IList<DriveItem> GetDriveList()
        {
            return _listOfItems;
        }

        public bool DownloadFile(string strURL, string strFileLocation, long lFileSize, IProgress pProgress, ref bool bCanceled)
        {
            if (string.IsNullOrEmpty(strURL))
            {
                return false;
            }

            _progress = pProgress;
            _fileBytesTotal = lFileSize;

            // FileMode.Create truncates any existing file at this path.
            var stream = new System.IO.FileStream(strFileLocation, System.IO.FileMode.Create, System.IO.FileAccess.Write);

            var downloader = new MediaDownloader(_Service);
            // Each download request fetches up to 10 MiB.
            downloader.ChunkSize = 10 * 1024 * 1024;
            downloader.ProgressChanged += downloader_ProgressChanged;

            _cancel = new CancellationTokenSource();

            bool downloadedOK = true;
            bCanceled = false;

            try
            {
                var downloadTask = downloader.DownloadAsync(strURL, stream, _cancel.Token);
                // A cancel from CheckCancel, made during a progress callback, surfaces here as
                // OperationCanceledException.
                downloadTask.Wait(_cancel.Token);
                if (downloadTask.Result != null && downloadTask.Result.Status == DownloadStatus.Failed)
                {
                    _error = downloadTask.Result.Exception;
                    downloadedOK = false;
                }
            }
            catch (OperationCanceledException)
            {
                downloadedOK = false;
                bCanceled = true;
            }
            catch (Exception e)
            {
                _error = e;
                downloadedOK = false;
            }

            // CanWrite becomes false once the stream is closed, so it is closed only once.
            if (stream != null && stream.CanWrite)
            {
                stream.Close();
            }

            if (!downloadedOK)
            {
                // A failed or cancelled download removes the partial file, so no truncated file is
                // left at strFileLocation.
                System.IO.File.Delete(strFileLocation);
            }

            return downloadedOK;
        }

        private void downloader_ProgressChanged(IDownloadProgress progress)
        {
            if (_progress != null && _fileBytesTotal > 0)
            {
                // Integer percent: 3 MiB of 12 MiB gives 25. The guard avoids dividing by zero
                // when the size is 0 or unknown.
                _progress.SetProgress((progress.BytesDownloaded * 100) / _fileBytesTotal);
            }

            // Progress callbacks are where a cancel request from the sink gets applied to the
            // running transfer.
            CheckCancel();
        }

        /// <summary>
        /// Always true, and no thumbnail is downloaded.
        /// </summary>
        public bool DownloadThumb()
        {
            return true;
        }

        public Exception GetError()
        {
            return _error;
        }

        protected void Upload_ProgressChanged(IUploadProgress progress)
        {
            if (_progress != null && _fileBytesTotal > 0)
            {
                _progress.SetProgress((progress.BytesSent * 100) / _fileBytesTotal);
            }

            CheckCancel();
        }

        protected void Upload_Response_Received(Google.Apis.Drive.v2.Data.File file)
        {
            // GetUploadURL returns this link afterwards.
            _uploadURL = file.AlternateLink;

            SetPermission(file.Id, _filePermission);
        }

        /// <summary>
        /// Returns true without making a request when the setting maps to no permission.
        /// </summary>
        bool SetPermission(string strID, GoogleDrivePrivacySetting eFilePermission)
        {
            var permission = GetPermissions(eFilePermission);
            if (permission == null)
            {
                return true;
            }

            return VerifyAction(() => 
            {
                var permissionRequest = _Service.Permissions.Insert(permission, strID);
                SOLVOFENGoogleDriveHelper.ExecuteRequestWithExponentialBackoff(permissionRequest);
            });
        }

        protected static Google.Apis.Drive.v2.Data.Permission GetPermissions(GoogleDrivePrivacySetting eFilePermission)
        {
            var permission = new Google.Apis.Drive.v2.Data.Permission();
            switch (eFilePermission)
            {
                case GoogleDrivePrivacySetting.GOOGLEDRIVE_PublicWithLink:
                case GoogleDrivePrivacySetting.GOOGLEDRIVE_Public:
                // Both public settings, and any value not listed, get an anyone-with-link reader
                // permission.
                default:
                    permission.Value = "me";
                    permission.Type = "anyone";
                    permission.Role = "reader";
                    permission.WithLink = true;
                    break;
                case GoogleDrivePrivacySetting.GOOGLEDRIVE_Private:
                case GoogleDrivePrivacySetting.GOOGLEDRIVE_PrivateWithLink:
                case GoogleDrivePrivacySetting.GOOGLEDRIVE_Unknown:
                    // Null means the file keeps its default private access.
                    return null;
            }

            return permission;
        }

        protected void CheckCancel()
        {
            // Cancels at most once. It relies on _cancel, which each transfer creates before any
            // progress can be reported.
            if (_progress != null && _progress.GetCanceled() && !_cancel.IsCancellationRequested)
            {
                _cancel.Cancel();
            }
        }
        
        /// <summary>
        /// Of these fields, only email is read, in ObtainUserEMail.
        /// </summary>
        public class UserEMailJSonResponse
        {
            public string id;
            public string email;
            public bool verified_email;
        };
    }

    public static class GoogleDriveDefines
    {
        /// <summary>
        /// Both scopes are requested in Initialize and checked again in LoadAccessToken.
        /// </summary>
        public static string GOOGLEDRIVE_FILE_SCOPE { get; } = DriveService.Scope.DriveFile;
        public const string EMAIL_SCOPE = "https://www.googleapis.com/auth/userinfo.email";
        public const string SOLVOFEN_FOLDER_NAME = "ObsaDex Camtasia";
    }

    public class GoogleDriveFolderConfig
    {
        /// <summary>
        /// Registry root key path; each user's values live in a subkey under it.
        /// </summary>
        private string _RegPath;

        public GoogleDriveFolderConfig(string strPath)
        {
            _RegPath = strPath;
        }

        public bool HasCreatedSOLVOFENFolderBefore(string strUserIdentifier)
        {
            string strValue = SOLVOFENGoogleDriveHelper.ReadRegistryStringValue(PathForUser(strUserIdentifier), "SOLVOFENFolderCreated");
            // Any non-empty stored value counts as created.
            return !String.IsNullOrEmpty(strValue);
        }

        public void SetCreatedSOLVOFENFolder(string strUserIdentifier)
        {
            Registry.SetValue(PathForUser(strUserIdentifier), "SOLVOFENFolderCreated", "True");
        }

        // if it exists on server, then get name in case it was changed
        public void GetCurrentFolder(string strUserIdentifier, ref string strFolderName, ref string strFolderID, DriveService driveService)
        {
            strFolderName = SOLVOFENGoogleDriveHelper.ReadRegistryStringValue(PathForUser(strUserIdentifier), "DefaultUploadFolderName");
            strFolderID = SOLVOFENGoogleDriveHelper.ReadRegistryStringValue(PathForUser(strUserIdentifier), "DefaultUploadFolderID");

            SOLVOFENGoogleDriveHelper.EnsureFolderExistsOnDrive(ref strFolderID, ref strFolderName, driveService);
        }

        public void SetCurrentFolder(string strUserIdentifier, string strFolderName, string strFolderID)
        {
            Registry.SetValue(PathForUser(strUserIdentifier), "DefaultUploadFolderName", strFolderName);
            Registry.SetValue(PathForUser(strUserIdentifier), "DefaultUploadFolderID", strFolderID);
        }

        protected string PathForUser(string strUserIdentifier)
        {
            return _RegPath + "\\" + strUserIdentifier;
        }
    }

    public class DriveItemIterator
    {
        public DriveItemIterator(ref IList<DriveItem> listItems)
        {
            // The iterator keeps the same list object, so later changes to its contents show up
            // while iterating.
            _listItems = listItems;
            // -1 means before the first item, so the first MoveNext moves to index 0.
            _index = -1;
        }

        public bool Begin()
        {
            _index = -1;

            return MoveNext();
        }

        public bool MoveNext()
        {
            ++_index;
            if (_index >= _listItems.Count)
            {
                return false;
            }

            _current = _listItems[_index];

            return true;
        }

        public DriveItem GetCurrent()
        {
            // Returns null before the first successful MoveNext. After running past the end, it
            // still returns the last item reached.
            return _current;
        }

        private IList<DriveItem> _listItems;
        private int _index;
        private DriveItem _current;
    }
}
