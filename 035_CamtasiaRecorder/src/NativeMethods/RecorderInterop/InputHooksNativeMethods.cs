using System.Runtime.InteropServices;

namespace CamtasiaRecorder.NativeMethods.RecorderInterop
{
    /// <summary>
    /// The SDK's keyboard and mouse hooks (GoTREC's InputHooks_* C ABI), which need the module
    /// that installs them.
    /// </summary>
    internal static class InputHooksNativeMethods
    {
        [DllImport("GoTREC.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void InputHooks_SetAppInstance(nint hinstance);
    }
}
