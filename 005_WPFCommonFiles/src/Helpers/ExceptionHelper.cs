using System;

namespace WPFCommonFiles.Helpers
{
    /// <summary>
    /// Reads the message that names the real cause of a wrapped failure.
    /// </summary>
    public static class ExceptionHelper
    {
        /// <summary>
        /// The message of the last exception in the InnerException chain; the exception's own
        /// message when it wraps none.
        /// </summary>
        public static string InnermostExceptionMsg(Exception e)
        {
            while (e.InnerException != null)
            {
                e = e.InnerException;
            }

            return e.Message;
        }
    }
}
