/*
 * Derives a file name for a URI, either from its path alone or, asynchronously, from an HTTP
 * response. The async method reads only the headers. It takes the Content-Disposition filename*
 * value first, then filename, then a file_name, filename or file query parameter. If none of these
 * gives a name, it falls back to the path-based method. That method returns an empty string when
 * the last path segment has no extension.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;
using NeverTranslateNS;

namespace WPFCommonFiles
{
    public class FilenameFromUrlRetriever : IFilenameFromUrlRetriever
    {
        public string GetFilenameFromUrl(Uri uri)
        {
            if (uri == null)
                throw new ArgumentNullException(nameof(uri));

            // Relative URIs have no AbsolutePath, so the query and fragment are cut from the raw
            // text; docs/a%20b.txt?x=1 gives docs/a%20b.txt.
            string path = uri.IsAbsoluteUri
                ? uri.AbsolutePath
                : uri.OriginalString.Split('?', '#')[0];

            if (string.IsNullOrEmpty(path))
                return string.Empty;

            string filename = Path.GetFileName(path);

            if (!Path.HasExtension(filename))
                return string.Empty;

            // The extension check runs on the escaped segment, and GetFileName runs again because
            // an escaped slash can decode into a new separator.
            return Path.GetFileName(Uri.UnescapeDataString(filename));
        }

        public async Task<string> GetFilenameWithContentDispositionAsync(Uri uri)
        {
            if (uri == null)
                throw new ArgumentNullException(nameof(uri));

            using var client = new HttpClient();
            using HttpResponseMessage response = await client.GetAsync(uri, HttpCompletionOption.ResponseHeadersRead);
            response.EnsureSuccessStatusCode();

            var disposition = response.Content.Headers.ContentDisposition;
            if (!string.IsNullOrEmpty(disposition?.FileNameStar))
                return Path.GetFileName(disposition.FileNameStar.Trim('"'));
            if (!string.IsNullOrEmpty(disposition?.FileName))
                return Path.GetFileName(disposition.FileName.Trim('"'));

            NameValueCollection queryParams = HttpUtility.ParseQueryString(uri.Query);
            string queryFile = queryParams[NeverTranslateClass.NeverTranslate("file_name")]
                               ?? queryParams[NeverTranslateClass.NeverTranslate("filename")]
                               ?? queryParams[NeverTranslateClass.NeverTranslate("file")];
            if (!string.IsNullOrEmpty(queryFile))
                return Path.GetFileName(queryFile);

            return GetFilenameFromUrl(uri);
        }
    }
}
