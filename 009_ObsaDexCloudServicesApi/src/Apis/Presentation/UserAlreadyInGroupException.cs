using System;

namespace ObsaDex.CloudServices.Api.Apis.Presentation;

/// <summary>
/// The user to add is already a member of the group.
/// </summary>
public class UserAlreadyInGroupException : Exception
{
    public UserAlreadyInGroupException() { }

    public UserAlreadyInGroupException(string? message) : base(message) { }

    public UserAlreadyInGroupException(string? message, Exception? inner)
        : base(message, inner) { }
}
