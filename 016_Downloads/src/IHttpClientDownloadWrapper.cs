using System;
using System.Net;
using System.Threading.Tasks;

namespace Downloads;

/// <summary>
/// A wrapper class of System.Net.Http.HttpClient that allows reporting of current progress.  
/// </summary>
public interface IHttpClientDownloadWrapper
{
    /// <summary>
    /// Occurs when progress has changed while downloading a file.
    /// </summary>
    event EventHandler<DownloadProgressEventArgs> DownloadProgressChanged;

    /// <summary>
    /// Downloads data from the specified URI to a local file 
    /// asynchronously and notifies of progress changes.
    /// </summary>
    Task<DownloadResult> DownloadAsync(Uri downloadUrl, string destination);

    /// <summary>
    /// Cancels a download that is currently in progress.
    /// </summary>
    void Cancel();

    /// <summary>
    /// Returns the header information that the server sent in response to a Web request.
    /// </summary>
    WebHeaderCollection ResponseHeaders();

    /// <summary>
    /// Adds or replaces the specified "Request" header.  
    /// </summary>
    void AddRequestHeader(string header, string value);
}
