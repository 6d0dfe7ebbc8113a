using System;
using ObsaDex.Logging;

namespace SharedManagedTypes.Logging
{
    /// <summary>
    /// Forwards messages and exceptions to the static Log.
    /// </summary>
    public class ErrorLogger : IErrorLogger
    {
        public void LogError(string msg)
        {
            Log.Error(msg);
        }
        public void LogException(Exception e)
        {
            Log.Exception(e);
        }
    }
}
