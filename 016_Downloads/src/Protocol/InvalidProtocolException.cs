/*
 * An Exception subclass offering the usual empty, message, and message-with-inner-exception
 * constructors, all forwarding to the base class.
 */
using System;

namespace Downloads.Protocol;

[Serializable]
public class InvalidProtocolException : Exception
{
    public InvalidProtocolException() { }
    public InvalidProtocolException(string message) : base(message) { }
    public InvalidProtocolException(string message, Exception innerException) : base(message, innerException) { }
}
