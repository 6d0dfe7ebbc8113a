// Stand-in for the Google Drive v2 service: the drive's files and folders, kept in a local folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Google.Apis.Drive.v2.Data;
using Google.Apis.Json;
using File = Google.Apis.Drive.v2.Data.File;

namespace Google.Apis.Drive.v2
{
    /// <summary>
    /// Keeps each file or folder of the drive as ID.json (its metadata as the service returns it)
    /// and, for a file, ID.data (its content) in one local folder. The top folder of the drive has
    /// the id "root"; the signed-in user is the local user, who owns every item.
    /// </summary>
    internal class LocalDriveStore
    {
        internal const string FolderMimeType = "application/vnd.google-apps.folder";
        internal const string RootId = "root";

        private static readonly Regex ValidId = new Regex("^[A-Za-z0-9_-]+$");
        private readonly string _folder;
        private readonly string _baseUri;
        private readonly object _lock = new object();

        internal LocalDriveStore(string folder, string baseUri)
        {
            _folder = Path.GetFullPath(folder);
            _baseUri = baseUri;
        }

        internal static string UserName => Environment.UserName;

        /// <summary>
        /// The item with this id, or null.
        /// </summary>
        internal File Get(string id)
        {
            lock (_lock)
            {
                var path = ValidId.IsMatch(id ?? string.Empty) ? MetadataPath(id) : null;
                return path != null && System.IO.File.Exists(path)
                    ? NewtonsoftJsonSerializer.Instance.Deserialize<File>(System.IO.File.ReadAllText(path))
                    : null;
            }
        }

        /// <summary>
        /// The items that match the query, by title.
        /// </summary>
        internal List<File> List(DriveQuery query)
        {
            lock (_lock)
            {
                if (!Directory.Exists(_folder))
                {
                    return new List<File>();
                }

                return Directory.EnumerateFiles(_folder, "*.json")
                    .Select(path => Get(Path.GetFileNameWithoutExtension(path)))
                    .Where(file => file != null && query.Matches(file))
                    .OrderBy(file => file.Title, StringComparer.OrdinalIgnoreCase)
                    .ThenBy(file => file.Id, StringComparer.Ordinal)
                    .ToList();
            }
        }

        /// <summary>
        /// Creates a file or folder from the metadata the caller sent; a file takes the content at
        /// contentPath (moved into the store), or none. Returns null when a parent does not exist.
        /// </summary>
        internal File Create(File body, string contentType, string contentPath)
        {
            lock (_lock)
            {
                var parents = body.Parents != null && body.Parents.Count > 0
                    ? body.Parents.Select(p => new ParentReference { Id = p.Id }).ToList()
                    : new List<ParentReference> { new ParentReference { Id = RootId } };
                if (parents.Any(p => p.Id != RootId && Get(p.Id)?.MimeType != FolderMimeType))
                {
                    return null;
                }

                Directory.CreateDirectory(_folder);
                var file = new File
                {
                    Id = Guid.NewGuid().ToString("N"),
                    Title = body.Title ?? "Untitled",
                    MimeType = body.MimeType ?? contentType ?? "application/octet-stream",
                    Parents = parents,
                    Labels = new File.LabelsData { Trashed = false },
                    ModifiedDateDateTimeOffset = DateTimeOffset.Now,
                    UserPermission = Owner(),
                    Permissions = new List<Permission> { Owner() }
                };

                if (file.MimeType != FolderMimeType)
                {
                    var dataPath = DataPath(file.Id);
                    if (contentPath != null)
                    {
                        System.IO.File.Move(contentPath, dataPath);
                    }
                    else
                    {
                        System.IO.File.WriteAllBytes(dataPath, new byte[0]);
                    }

                    var extension = Path.GetExtension(file.Title);
                    file.FileExtension = extension.Length > 1 ? extension.Substring(1) : null;
                    file.FileSize = new FileInfo(dataPath).Length;
                    file.DownloadUrl = $"{_baseUri}drive/v2/files/{file.Id}?alt=media";
                    file.AlternateLink = new Uri(dataPath).AbsoluteUri;
                }

                Save(file);
                return file;
            }
        }

        /// <summary>
        /// Grants a permission on an item; returns null when there is no such item.
        /// </summary>
        internal Permission AddPermission(string id, Permission permission)
        {
            lock (_lock)
            {
                var file = Get(id);
                if (file == null)
                {
                    return null;
                }

                file.Permissions = file.Permissions ?? new List<Permission>();
                file.Permissions.Add(permission);
                Save(file);
                return permission;
            }
        }

        /// <summary>
        /// The user's name, the bytes the drive's files take and the bytes it can hold: those plus
        /// the free space of the disk the folder is on.
        /// </summary>
        internal About About()
        {
            lock (_lock)
            {
                Directory.CreateDirectory(_folder);
                var used = Directory.EnumerateFiles(_folder, "*.data").Sum(path => new FileInfo(path).Length);
                var free = new DriveInfo(Path.GetPathRoot(_folder)).AvailableFreeSpace;
                return new About { Name = UserName, QuotaBytesUsed = used, QuotaBytesTotal = used + free };
            }
        }

        /// <summary>
        /// The content of a file, or null when there is none.
        /// </summary>
        internal string ContentPath(string id)
        {
            var path = ValidId.IsMatch(id ?? string.Empty) ? DataPath(id) : null;
            return path != null && System.IO.File.Exists(path) ? path : null;
        }

        /// <summary>
        /// A new file in the store's folder for content still being uploaded.
        /// </summary>
        internal string NewUploadPath()
        {
            Directory.CreateDirectory(_folder);
            return Path.Combine(_folder, Guid.NewGuid().ToString("N") + ".upload");
        }

        private static Permission Owner()
        {
            return new Permission { Name = UserName, Type = "user", Role = "owner" };
        }

        private void Save(File file)
        {
            System.IO.File.WriteAllText(MetadataPath(file.Id), NewtonsoftJsonSerializer.Instance.Serialize(file));
        }

        private string MetadataPath(string id)
        {
            return Path.Combine(_folder, id + ".json");
        }

        private string DataPath(string id)
        {
            return Path.Combine(_folder, id + ".data");
        }
    }
}
