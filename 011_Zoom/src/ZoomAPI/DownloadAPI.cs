/*
 * Streams a recording straight to disk. It sends an authorized GET, returns from the send as soon
 * as the headers arrive, then copies the body in chunks of 81920 bytes, reporting a percentage
 * after each chunk. A failure status or an HttpRequestException gives null. Cancellation by the
 * token or by the callback reaches the caller as OperationCanceledException.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using PluginCommon.Utils;
using Zoom.Authentication;

namespace Zoom.ZoomAPI
{
    /// <summary>
    /// Downloads a recording with the user's access token. A failed request gives null; a
    /// progress callback returning false cancels.
    /// </summary>
    public class DownloadAPI : IDownloadAPI
    {
        private readonly IZoomAuthenticationManager _zoomAuthenticationManager;
        private readonly IRequestHelper _requestHelper;

        public DownloadAPI(IZoomAuthenticationManager zoomAuthenticationManager, IRequestHelper requestHelper)
        {
            _zoomAuthenticationManager = zoomAuthenticationManager ?? throw new ArgumentNullException(nameof(zoomAuthenticationManager));
            _requestHelper = requestHelper ?? throw new ArgumentNullException(nameof(requestHelper));
        }

        public async Task<string> DownloadRecordingAsync(string downloadURL, string downloadFilePath, CancellationToken cancellationToken, Func<int, bool> progressCallback)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, downloadURL);
            // The token is fetched before the try, so an error while getting it propagates instead
            // of giving null.
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", await _zoomAuthenticationManager.GetAccessTokenAsync());
            try
            {
                // ResponseHeadersRead means the body is not buffered first; it is read from the
                // stream below.
                using (var response = await _requestHelper.GetHttpClient().SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cancellationToken))
                {
                    if (!response.IsSuccessStatusCode)
                        return null;
                    // Null when the server sends no length, and progress then stays 0.
                    long? length = response.Content.Headers.ContentLength;
                    using (var source = await response.Content.ReadAsStreamAsync(cancellationToken))
                    using (var target = File.Create(downloadFilePath))
                    {
                        var buffer = new byte[81920];
                        long total = 0;
                        int read;
                        while ((read = await source.ReadAsync(buffer, 0, buffer.Length, cancellationToken)) > 0)
                        {
                            await target.WriteAsync(buffer, 0, read, cancellationToken);
                            total += read;
                            // For example, 40,960,000 of 102,400,000 bytes gives 40. The multiply
                            // is done in long, so large files do not overflow.
                            int percentage = length > 0 ? (int)(total * 100 / length.Value) : 0;
                            // A false from the callback ends the copy the same way a token cancel
                            // does, so the caller handles both alike.
                            if (!progressCallback(percentage))
                                throw new OperationCanceledException();
                        }
                    }
                }
                return downloadFilePath;
            }
            catch (HttpRequestException)
            {
                return null;
            }
        }
    }
}
