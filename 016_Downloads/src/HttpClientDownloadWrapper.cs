/*
 * Downloads one URL to a file over an injected HttpClient and reports progress on a timer.
 * DownloadAsync sends the request with the stored headers and keeps the response headers. It then
 * streams the body to disk in 80 KB chunks, and each chunk updates the byte count and re-arms an
 * idle timeout. A user cancel and the idle timeout feed one linked token, and every exit becomes a
 * DownloadResult rather than an exception. Progress is reported on the first chunk, on each timer
 * tick, and once after the copy ends.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace Downloads;

public class HttpClientDownloadWrapper : IHttpClientDownloadWrapper, IDisposable
{
    private const int BufferSize = 80 * 1024;
    /// <summary>
    /// Ticks arrive on the dispatcher of the thread that built the wrapper. The timer starts on the
    /// first chunk and is stopped when DownloadAsync exits.
    /// </summary>
    private readonly DispatcherTimer _progressReportTimer;
    private readonly TimeSpan _idleTimeOut;
    private readonly HttpClient _httpClient;
    /// <summary>
    /// These headers stay on the instance and are sent with every later download.
    /// </summary>
    private readonly WebHeaderCollection _transmissionHeaders = [];
    private WebHeaderCollection _responseHeaders = null!;
    private CancellationTokenSource _userCancellationTokenSource = null!;
    private CancellationTokenSource _idleTimeoutCancellationTokenSource = null!;
    /// <summary>
    /// The latest running byte count, written for each chunk and read by every progress report.
    /// </summary>
    private long _lastBytesReceived;
    /// <summary>
    /// Set to -1 when the response gives no Content-Length.
    /// </summary>
    private long _totalBytesToReceive;

    public event EventHandler<DownloadProgressEventArgs>? DownloadProgressChanged;

    /// <summary>
    /// By injecting shared HttpClient instance, this wrapper instance can share connection 
    /// pool with other instances that sending requests to the same host.
    /// </summary>
    public HttpClientDownloadWrapper(HttpClient httpClient, TimeSpan progressReportDelay, TimeSpan idleTimeOut)
    {
        _httpClient = httpClient ?? throw new ArgumentNullException(nameof(httpClient));
        _idleTimeOut = idleTimeOut;
        _progressReportTimer = new DispatcherTimer() { Interval = progressReportDelay };
        _progressReportTimer.Tick += OnProgressReportTimerTick;
    }

    public async Task<DownloadResult> DownloadAsync(Uri downloadUrl, string destination)
    {
        // Create cancellation token sources.
        _userCancellationTokenSource = new CancellationTokenSource();
        _idleTimeoutCancellationTokenSource = new CancellationTokenSource();

        using CancellationTokenSource linkedCancellationTokenSource =
            CancellationTokenSource.CreateLinkedTokenSource(
                _userCancellationTokenSource.Token,
                _idleTimeoutCancellationTokenSource.Token);

        // Canceled when either the user or the idle timeout fires; both surface as
        // OperationCanceledException.
        CancellationToken cancellationToken = linkedCancellationTokenSource.Token;

        try
        {
            using var request = new HttpRequestMessage(HttpMethod.Get, downloadUrl);
            foreach (string header in _transmissionHeaders.Keys)
            {
                request.Headers.TryAddWithoutValidation(header, _transmissionHeaders.Get(header));
            }
            // ResponseHeadersRead returns as soon as the headers arrive, so the body is streamed
            // instead of buffered in memory.
            using var response = await _httpClient.SendAsync(request,
                HttpCompletionOption.ResponseHeadersRead, cancellationToken);

            _responseHeaders = ToWebHeaderCollection(response);

            // A 304 is outside the 2xx success range, so it is returned before
            // EnsureSuccessStatusCode and nothing is written to the destination.
            if (response.StatusCode == HttpStatusCode.NotModified)
            {
                return DownloadResult.Completed(HttpStatusCode.NotModified);
            }

            // Throw if not a success code.
            response.EnsureSuccessStatusCode();

            await DownloadToFileAsync(response, destination, cancellationToken);

            // Report for the last time outside the timer callback.
            RaiseProgressChangedEvent();

            // Any 2xx status is reported as OK here.
            return DownloadResult.Completed(HttpStatusCode.OK);
        }
        catch (OperationCanceledException)
        {
            // The idle timeout also lands here and gives the same Canceled result as a user
            // cancel.
            return DownloadResult.Canceled();
        }
        catch (Exception ex)
        {
            return DownloadResult.Failed(ex);
        }
        finally
        {
            // Stopped on every exit, so no tick reports after the result is returned.
            _progressReportTimer.Stop();
        }
    }

    public void Cancel()
    {
        // Before the first download there is no source yet, and the call does nothing.
        _userCancellationTokenSource?.Cancel();
    }

    public void AddRequestHeader(string header, string value)
    {
        _transmissionHeaders[header] = value;
    }

    public WebHeaderCollection ResponseHeaders() => _responseHeaders;

    /// <summary>
    /// Copy response headers from generic format to webclient format to make compatible with downstream code.
    /// </summary>
    private static WebHeaderCollection ToWebHeaderCollection(HttpResponseMessage response)
    {
        var headers = new WebHeaderCollection();

        // Helper to add headers safely
        void AddHeaders(System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.IEnumerable<string>>> source)
        {
            foreach (var header in source)
            {
                // Create comma-separated string if the header has multiple values
                string values = string.Join(", ", header.Value);
                headers[header.Key] = values;
            }
        }

        // Copy General Response Headers and Content Headers
        AddHeaders(response.Headers);
        // Copied second, so a name present in both sets ends with the content value, because the
        // indexer overwrites.
        AddHeaders(response.Content.Headers);

        return headers;
    }

    private async Task DownloadToFileAsync(HttpResponseMessage response, string destination, CancellationToken cancellationToken)
    {
        _totalBytesToReceive = response.Content.Headers.ContentLength ?? -1L;

        // Arms the idle countdown once the body starts, and each chunk re-arms it. With a 30 s
        // timeout and chunks every 5 s, it never fires.
        _idleTimeoutCancellationTokenSource.CancelAfter(_idleTimeOut);

        // FileMode.Create truncates an existing file, and FileShare.None blocks other openers
        // while writing.
        using var fileStream = new FileStream(
            destination,
            FileMode.Create,
            FileAccess.Write,
            FileShare.None,
            BufferSize,
            useAsync: true);

        await CopyContentToStreamAsync(response, fileStream, cancellationToken);
    }

    private async Task CopyContentToStreamAsync(
        HttpResponseMessage response,
        Stream destination,
        CancellationToken cancellationToken)
    {
        using Stream contentStream = await response.Content.ReadAsStreamAsync(cancellationToken);
        var buffer = new byte[BufferSize]; // 80 KB default
        long totalBytesReceived = 0;
        int bytesRead;

        // ReadAsync returns 0 at the end of the stream, which ends the loop. Only bytesRead bytes
        // are written, since the last read may fill only part of the buffer.
        while ((bytesRead = await contentStream.ReadAsync(buffer.AsMemory(0, buffer.Length), cancellationToken)) > 0)
        {
            await destination.WriteAsync(buffer.AsMemory(0, bytesRead), cancellationToken);
            totalBytesReceived += bytesRead;
            OnDownloadProgressChanged(totalBytesReceived);
        }
    }

    private void OnProgressReportTimerTick(object? sender, EventArgs e)
    {
        RaiseProgressChangedEvent();
    }

    private void RaiseProgressChangedEvent()
    {
        DownloadProgressChanged?.Invoke(this, new DownloadProgressEventArgs(_lastBytesReceived, _totalBytesToReceive));
    }

    private void OnDownloadProgressChanged(long bytesReceived)
    {
        _idleTimeoutCancellationTokenSource.CancelAfter(_idleTimeOut);

        _lastBytesReceived = bytesReceived;

        // The first chunk starts the timer and reports at once; later chunks only update the
        // count, which the ticks pick up.
        if (!_progressReportTimer.IsEnabled)
        {
            _progressReportTimer.Start();
            // Report as early as possible which improves responsiveness.
            RaiseProgressChangedEvent();
        }
    }

    #region IDisposable
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Disposes only the token sources; the injected HttpClient is left to its owner.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            _userCancellationTokenSource?.Dispose();
            _idleTimeoutCancellationTokenSource?.Dispose();
        }
    }
    #endregion IDisposable
}
