namespace ObsaDex.MobileConnect
{
    /// <summary>
    /// Raised when the server could not start.
    /// </summary>
    public class ServerErrorEventArgs : EventArgs
    {
        public ServerErrorEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; }
    }
}
