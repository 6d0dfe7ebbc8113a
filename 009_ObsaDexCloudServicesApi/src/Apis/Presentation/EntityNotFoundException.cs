using System;

namespace ObsaDex.CloudServices.Api.Apis.Presentation;

/// <summary>
/// The group (or other entity) a request names does not exist.
/// </summary>
public class EntityNotFoundException : Exception
{
    public EntityNotFoundException() { }

    public EntityNotFoundException(string? message) : base(message) { }

    public EntityNotFoundException(string? message, Exception? inner)
        : base(message, inner) { }
}
