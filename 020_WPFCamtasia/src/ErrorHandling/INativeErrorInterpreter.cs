using InteropDependencies.ErrorHandling;

namespace WPFCamtasia.ErrorHandling
{
    /// <summary>
    /// An interface that allows classes to handle native errors.
    /// </summary>
    public interface INativeErrorInterpreter
    {
        /// <summary>
        /// Handles the native error.
        /// </summary>
        /// <param name="errorData">The error data.</param>
        /// <returns>True if the class was able to handle the native error, otherwise false.</returns>
        bool InterpretNativeError(NativeErrorData errorData);
    }
}
