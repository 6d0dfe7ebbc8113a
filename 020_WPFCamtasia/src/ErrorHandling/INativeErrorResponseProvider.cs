namespace WPFCamtasia.ErrorHandling
{
    /// <summary>
    /// Proves a way to get the proper <see cref="NativeErrorResponse"/> for a given error code.
    /// </summary>
    public interface INativeErrorResponseProvider
    {
        /// <summary>
        /// Gets the native error response.
        /// </summary>
        /// <param name="errorCode">The error code.</param>
        NativeErrorResponse GetNativeErrorResponse(int errorCode);
    }
}
