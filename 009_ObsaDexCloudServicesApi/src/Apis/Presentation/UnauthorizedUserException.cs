using System;

namespace ObsaDex.CloudServices.Api.Apis.Presentation;

/// <summary>
/// The signed-in user may not make the request.
/// </summary>
public class UnauthorizedUserException : Exception
{
    public UnauthorizedUserException() { }

    public UnauthorizedUserException(string? message) : base(message) { }

    public UnauthorizedUserException(string? message, Exception? inner)
        : base(message, inner) { }
}
