// Stand-in for the Google Drive v2 service: answers the client library's Drive requests from the local folder.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using Google.Apis.Drive.v2.Data;
using Google.Apis.Json;
using File = Google.Apis.Drive.v2.Data.File;

namespace Google.Apis.Drive.v2
{
    /// <summary>
    /// The innermost HTTP handler of the Drive service. Requests to the service's local address are
    /// answered from <see cref="LocalDriveStore"/>: about; files (list, get, insert, content with
    /// alt=media); files/ID/permissions (list, insert); and resumable uploads (a POST that opens the
    /// upload, then PUTs of chunks answered 308 until the last one). Other requests go to the
    /// library's own handler.
    /// </summary>
    internal class LocalDriveHandler : DelegatingHandler
    {
        private const string FilesPath = "/drive/v2/files";
        private const string UploadPath = "/upload/drive/v2/files";

        private readonly LocalDriveStore _store;
        private readonly string _host = new Uri(DriveService.LocalBaseUri).Host;
        private readonly ConcurrentDictionary<string, (File Body, string ContentType, string Path)> _uploads =
            new ConcurrentDictionary<string, (File Body, string ContentType, string Path)>();

        internal LocalDriveHandler(LocalDriveStore store, HttpMessageHandler innerHandler)
            : base(innerHandler)
        {
            _store = store;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            if (!string.Equals(request.RequestUri.Host, _host, StringComparison.OrdinalIgnoreCase))
            {
                return await base.SendAsync(request, cancellationToken);
            }

            try
            {
                return await AnswerAsync(request);
            }
            catch (FormatException e)
            {
                return Error(HttpStatusCode.BadRequest, "invalid", e.Message);
            }
        }

        private async Task<HttpResponseMessage> AnswerAsync(HttpRequestMessage request)
        {
            var path = request.RequestUri.AbsolutePath.TrimEnd('/');
            var query = HttpUtility.ParseQueryString(request.RequestUri.Query);
            var method = request.Method.Method;

            if (path == "/drive/v2/about" && method == "GET")
            {
                return Json(_store.About());
            }

            if (path == FilesPath && method == "GET")
            {
                return ListFiles(new DriveQuery(query["q"]), query["pageToken"], query["maxResults"]);
            }

            if (path == FilesPath && method == "POST")
            {
                return Created(_store.Create(await ReadAsync<File>(request), null, null));
            }

            if (path == UploadPath && method == "POST")
            {
                // Opens a resumable upload: the metadata comes now, the content in later PUTs.
                var uploadId = Guid.NewGuid().ToString("N");
                var contentType = request.Headers.TryGetValues("X-Upload-Content-Type", out var types) ? types.FirstOrDefault() : null;
                var uploadPath = _store.NewUploadPath();
                System.IO.File.WriteAllBytes(uploadPath, new byte[0]);
                _uploads[uploadId] = (await ReadAsync<File>(request) ?? new File(), contentType, uploadPath);
                var response = new HttpResponseMessage(HttpStatusCode.OK);
                response.Headers.Location = new Uri($"{request.RequestUri.GetLeftPart(UriPartial.Path)}?uploadType=resumable&upload_id={uploadId}");
                return response;
            }

            if (path == UploadPath && method == "PUT")
            {
                return await ReceiveChunkAsync(request, query["upload_id"]);
            }

            if (path.StartsWith(FilesPath + "/", StringComparison.Ordinal))
            {
                var rest = path.Substring(FilesPath.Length + 1).Split('/');
                var id = Uri.UnescapeDataString(rest[0]);
                if (rest.Length == 1 && method == "GET")
                {
                    return query.GetValues("alt")?.Contains("media") == true ? Content(request, id) : Found(_store.Get(id), id);
                }

                if (rest.Length == 2 && rest[1] == "permissions" && method == "GET")
                {
                    var file = _store.Get(id);
                    return file == null ? NotFound(id) : Json(new PermissionList { Items = file.Permissions ?? new Permission[0] });
                }

                if (rest.Length == 2 && rest[1] == "permissions" && method == "POST")
                {
                    return Found(_store.AddPermission(id, await ReadAsync<Permission>(request)), id);
                }
            }

            return Error(HttpStatusCode.NotFound, "notFound", $"No such method: {method} {path}");
        }

        private HttpResponseMessage ListFiles(DriveQuery query, string pageToken, string maxResults)
        {
            var files = _store.List(query);
            // Here the page token is the index of the next item, written as text, whereas Drive
            // gives an opaque token; a token that is not a number makes int.Parse throw a
            // FormatException, which SendAsync answers with 400.
            var start = string.IsNullOrEmpty(pageToken) ? 0 : int.Parse(pageToken);
            var count = string.IsNullOrEmpty(maxResults) ? 100 : int.Parse(maxResults);
            return Json(new FileList
            {
                Items = files.Skip(start).Take(count).ToList(),
                NextPageToken = start + count < files.Count ? (start + count).ToString() : null
            });
        }

        /// <summary>
        /// Appends a chunk (Content-Range "bytes FROM-TO/TOTAL") to the upload; once TOTAL bytes are
        /// there the file is created and returned, before that the answer is 308 with the Range
        /// received so far.
        /// </summary>
        private async Task<HttpResponseMessage> ReceiveChunkAsync(HttpRequestMessage request, string uploadId)
        {
            if (uploadId == null || !_uploads.TryGetValue(uploadId, out var upload))
            {
                return Error(HttpStatusCode.NotFound, "notFound", "No such upload: " + uploadId);
            }

            var range = request.Content?.Headers.ContentRange;
            long received;
            using (var stream = new FileStream(upload.Path, FileMode.Open, FileAccess.Write))
            {
                if (range?.From != null)
                {
                    // A chunk sent again after a failure starts before the end: it replaces what follows.
                    stream.SetLength(Math.Min(stream.Length, range.From.Value));
                    stream.Seek(0, SeekOrigin.End);
                    await request.Content.CopyToAsync(stream);
                }

                received = stream.Length;
            }

            if (range?.Length != null && received >= range.Length.Value)
            {
                _uploads.TryRemove(uploadId, out _);
                return Created(_store.Create(upload.Body, upload.ContentType, upload.Path));
            }

            var incomplete = new HttpResponseMessage((HttpStatusCode)308);
            if (received > 0)
            {
                incomplete.Headers.TryAddWithoutValidation("Range", $"bytes=0-{received - 1}");
            }

            return incomplete;
        }

        private HttpResponseMessage Content(HttpRequestMessage request, string id)
        {
            var path = _store.ContentPath(id);
            if (path == null)
            {
                return NotFound(id);
            }

            var bytes = System.IO.File.ReadAllBytes(path);
            var range = request.Headers.Range?.Ranges.FirstOrDefault();
            var from = range?.From ?? 0;
            var to = Math.Min(range?.To ?? bytes.Length - 1, bytes.Length - 1);
            var response = new HttpResponseMessage(range == null ? HttpStatusCode.OK : HttpStatusCode.PartialContent);
            response.Content = new ByteArrayContent(bytes, (int)Math.Min(from, bytes.Length), (int)Math.Max(0, to - from + 1));
            // Drive answers alt=media with the file's own content type, but this stub always sends
            // application/octet-stream.
            response.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
            if (range != null)
            {
                response.Content.Headers.ContentRange = new ContentRangeHeaderValue(from, Math.Max(from, to), bytes.Length);
            }

            return response;
        }

        /// <summary>
        /// Reads a JSON body, which the library may send gzip-compressed.
        /// </summary>
        private static async Task<T> ReadAsync<T>(HttpRequestMessage request)
        {
            if (request.Content == null)
            {
                return default(T);
            }

            var body = await request.Content.ReadAsStreamAsync();
            if (request.Content.Headers.ContentEncoding.Contains("gzip"))
            {
                body = new GZipStream(body, CompressionMode.Decompress);
            }

            using (var reader = new StreamReader(body, Encoding.UTF8))
            {
                var text = await reader.ReadToEndAsync();
                return string.IsNullOrWhiteSpace(text) ? default(T) : NewtonsoftJsonSerializer.Instance.Deserialize<T>(text);
            }
        }

        private static HttpResponseMessage Created(File file)
        {
            return file == null ? Error(HttpStatusCode.NotFound, "notFound", "Parent folder not found.") : Json(file);
        }

        private static HttpResponseMessage Found(object item, string id)
        {
            return item == null ? NotFound(id) : Json(item);
        }

        private static HttpResponseMessage NotFound(string id)
        {
            return Error(HttpStatusCode.NotFound, "notFound", "File not found: " + id);
        }

        private static HttpResponseMessage Json(object body)
        {
            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(NewtonsoftJsonSerializer.Instance.Serialize(body), Encoding.UTF8, "application/json")
            };
        }

        private static HttpResponseMessage Error(HttpStatusCode status, string reason, string message)
        {
            var error = new
            {
                error = new
                {
                    code = (int)status,
                    message,
                    errors = new[] { new { domain = "global", reason, message } }
                }
            };
            return new HttpResponseMessage(status)
            {
                Content = new StringContent(NewtonsoftJsonSerializer.Instance.Serialize(error), Encoding.UTF8, "application/json")
            };
        }
    }
}
