/*
 * Exception type with three constructors that pass an optional message and inner exception
 * straight to System.Exception.
 */
using System;

namespace ObsaDex.CloudServices.Api.Apis.Profile;

public class ProfileAlreadyExistsException : Exception
{
    public ProfileAlreadyExistsException() { }

    public ProfileAlreadyExistsException(string? message) : base(message) { }

    public ProfileAlreadyExistsException(string? message, Exception? inner)
        : base(message, inner) { }
}
