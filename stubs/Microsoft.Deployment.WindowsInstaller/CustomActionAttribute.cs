// Stand-in for the Windows Installer custom action interop: marks a method as a custom action.
using System;

namespace Microsoft.Deployment.WindowsInstaller
{
    /// <summary>
    /// Marks a public static method taking a <see cref="Session"/> and returning an
    /// <see cref="ActionResult"/> as a custom action the installer can call.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class CustomActionAttribute : Attribute
    {
    }
}
