// ReSharper disable CheckNamespace
namespace WPFCommonFiles.FloatingPoint
{
    /// <summary>
    /// A single call that switches off the divide-by-zero floating-point exception.
    /// </summary>
    public interface IFloatingPointExceptionControl
    {
        void DisableZeroDivideException();
    }
}
