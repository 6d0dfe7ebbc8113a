/*
 * An exception type whose three constructors pass any message and inner exception straight to
 * Exception.
 */
using System;

namespace ObsaDex.CloudServices.Api.Apis.Presentation;

/// <summary>
/// A presentation API request failed.
/// </summary>
public class PresentApiException : Exception
{
    public PresentApiException() { }

    public PresentApiException(string? message) : base(message) { }

    /// <summary>
    /// The inner exception keeps the underlying cause for callers.
    /// </summary>
    public PresentApiException(string? message, Exception? inner)
        : base(message, inner) { }
}
