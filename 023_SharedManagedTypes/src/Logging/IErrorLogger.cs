using System;

namespace SharedManagedTypes.Logging
{
    /// <summary>
    /// Abstraction over logging so callers can substitute an implementation.
    /// </summary>
    public interface IErrorLogger
    {
        void LogError(string msg);
        void LogException(Exception e);
    }
}
