/*
 * Downloads a file over HTTP with a WebClient, throttles its progress reports and cancels the
 * transfer when progress stalls. Headers given to AddHeader are copied onto each new WebClient
 * before its download starts. Each WebClient progress event restarts a stopwatch and stores the
 * latest byte counts. A DispatcherTimer then re-raises those counts once per interval, and cancels
 * the download once no progress has arrived within the timeout. Completion stops the timer, sends
 * one last report and forwards the completion event, and a 304 response is returned as
 * NotModified.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace Downloads
{
    public class WebClientWrapper : IWebClientWrapper, IDisposable
    {
        private readonly DispatcherTimer _progressReportTimer;
        /// <summary>
        /// How long progress may be silent before the tick handler cancels; it is compared with the
        /// stopwatch, which restarts only on progress events.
        /// </summary>
        private readonly TimeSpan _progressTimeOut;
        private readonly Stopwatch _progressChangedStopWatch;

        private readonly WebHeaderCollection _transmissionHeaders;
        private WebClient _webClient;
        /// <summary>
        /// Latest progress figures from the WebClient; while null, progress reports are skipped.
        /// </summary>
        private DownloadProgressChangedEventArgs _lastProgressChangedEventArgs;
        private WebHeaderCollection _responseHeaders;

        public event EventHandler<DownloadProgressEventArgs> DownloadProgressChanged;
        public event EventHandler<AsyncCompletedEventArgs> DownloadFileCompleted;

        public WebClientWrapper(TimeSpan progressReportDelay, TimeSpan progressTimer)
        {
            _transmissionHeaders = new WebHeaderCollection();
            _progressChangedStopWatch = new Stopwatch();

            _progressTimeOut = progressTimer;

            _progressReportTimer = new DispatcherTimer()
            {
                Interval = progressReportDelay,
            };
            _progressReportTimer.Tick += OnProgressReportTimerTick;
        }

        public async Task<HttpStatusCode> DownloadAsync(Uri downloadUrl, string destination)
        {
            try
            {
                // The client is kept in a field so Cancel can reach it while the download is being
                // awaited.
                using (_webClient = new WebClient())
                {
                    // Headers are copied on every call because each download creates a fresh
                    // WebClient.
                    foreach (var key in _transmissionHeaders.Keys)
                    {
                        _webClient.Headers[(string)key] = _transmissionHeaders.Get((string)key);
                    }

                    _webClient.DownloadProgressChanged += _webClient_DownloadProgressChanged;
                    _webClient.DownloadFileCompleted += _webClient_DownloadFileCompleted;

                    await _webClient.DownloadFileTaskAsync(downloadUrl, destination);

                    _responseHeaders = _webClient.ResponseHeaders;
                }
            }
            catch (WebException webException) when (webException.Response is HttpWebResponse httpWebResponse && httpWebResponse.StatusCode == HttpStatusCode.NotModified)
            {
                // A 304 becomes a normal return value; any other WebException propagates to the
                // caller.
                return HttpStatusCode.NotModified;
            }

            // The real status code is not read, so every successful download reports OK.
            return HttpStatusCode.OK;
        }

        public void Cancel() => _webClient?.CancelAsync();

        public WebHeaderCollection ResponseHeaders() => _responseHeaders;

        private void OnProgressReportTimerTick(object sender, EventArgs e)
        {
            // Example: with a 30 second timeout, a tick 31 seconds after the last progress event
            // cancels and stops the timer, so no reports follow until progress restarts it.
            if (_progressChangedStopWatch.Elapsed >= _progressTimeOut)
            {
                Cancel();
                _progressReportTimer.Stop();
                return;
            }

            RaiseProgressChangedEvent();
        }

        private void RaiseProgressChangedEvent()
        {
            if (_lastProgressChangedEventArgs == null)
            {
                return;
            }

            DownloadProgressChanged?.Invoke(this, new DownloadProgressEventArgs(_lastProgressChangedEventArgs.BytesReceived, _lastProgressChangedEventArgs.TotalBytesToReceive));
        }

        private void _webClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs downloadProgressChangedEventArgs)
        {
            // Restart the timeout counter when the progress changed event occur.
            _progressChangedStopWatch.Restart();

            // Update the last progress changed event args.
            _lastProgressChangedEventArgs = downloadProgressChangedEventArgs;

            // Only the first progress event while the timer is stopped reports at once; later
            // events just replace the stored figures and wait for the next tick.
            if (!_progressReportTimer.IsEnabled)
            {
                _progressReportTimer.Start();

                // This is new progress report, update to the client
                RaiseProgressChangedEvent();
            }
        }

        private void _webClient_DownloadFileCompleted(object sender, AsyncCompletedEventArgs asyncCompletedEventArgs)
        {
            // Stopping first keeps a later tick from cancelling or reporting after completion; the
            // report that follows sends the final byte counts.
            _progressReportTimer.Stop();
            RaiseProgressChangedEvent();
            DownloadFileCompleted?.Invoke(this, asyncCompletedEventArgs);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _webClient?.Dispose();
            }
        }

        /// <summary>
        /// Assigning by name replaces an earlier value for the same header, so the last call wins.
        /// </summary>
        public void AddHeader(string header, string value) => _transmissionHeaders[header] = value;
    }

    public interface IWebClientWrapper
    {
        event EventHandler<DownloadProgressEventArgs> DownloadProgressChanged;

        event EventHandler<AsyncCompletedEventArgs> DownloadFileCompleted;

        Task<HttpStatusCode> DownloadAsync(Uri downloadUrl, string destination);

        void Cancel();

        WebHeaderCollection ResponseHeaders();
        void AddHeader(string header, string value);
    }
}
