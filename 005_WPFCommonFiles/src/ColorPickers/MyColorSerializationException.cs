/*
 * Exception the saved-color JSON serializer throws for JSON errors and empty results, keeping the
 * original error as its inner exception.
 */
namespace WPFCommonFiles.ColorPickers;

using System;

public class MyColorSerializationException : Exception
{
    public MyColorSerializationException()
    {
    }

    public MyColorSerializationException(string? message)
        : base(message)
    {
    }

    public MyColorSerializationException(string? message, Exception? innerException)
        : base(message, innerException)
    {
    }
}
