using System;
using System.Net;

namespace Downloads;

public enum DownloadOutcome
{
    Completed,
    Canceled,
    Failed,
    // The names that the asset-service downloader matches on.
    Success = Completed,
    Failure = Failed,
    Cancelled = Canceled,
}

/// <summary>
/// Result of an attempted download.
/// </summary>
public readonly struct DownloadResult
{
    /// <summary>
    /// Built only through the factory methods, so each outcome sets only its own fields.
    /// </summary>
    private DownloadResult(DownloadOutcome outcome, HttpStatusCode statusCode, Exception? error)
    {
        Outcome = outcome;
        StatusCode = statusCode;
        Error = error;
    }

    /// <summary>
    /// Overall result of the attempted download.
    /// </summary>
    public DownloadOutcome Outcome { get; }

    /// <summary>
    /// HTTP status code of the response (only valid when Outcome is Completed).
    /// </summary>
    public HttpStatusCode StatusCode { get; }

    /// <summary>
    /// Exception that caused the failure (only valid when Outcome is Failed).
    /// </summary>
    public Exception? Error { get; }

    public static DownloadResult Completed(HttpStatusCode statusCode) =>
        new(DownloadOutcome.Completed, statusCode, null);

    /// <summary>
    /// StatusCode is left at default (0) for canceled and failed results.
    /// </summary>
    public static DownloadResult Canceled() =>
        new(DownloadOutcome.Canceled, default, null);

    public static DownloadResult Failed(Exception error) =>
        new(DownloadOutcome.Failed, default, error);
}
