using System;
using Xunit;

namespace UnitTests.Identity
{
    /// <summary>
    /// The account engine keeps tokens with the Windows data protection API and builds WPF view
    /// models, so its jobs run on Windows only and are skipped elsewhere.
    /// </summary>
    public sealed class WindowsOnlyFactAttribute : FactAttribute
    {
        public WindowsOnlyFactAttribute()
        {
            if (!OperatingSystem.IsWindows())
            {
                Skip = "Needs the Windows data protection API and WPF.";
            }
        }
    }
}
