using System;
using Xunit;

namespace UnitTests.FileSystemCA
{
    /// <summary>
    /// A fact that needs the Windows profile API (kernel32) and is skipped elsewhere.
    /// </summary>
    public sealed class WindowsFactAttribute : FactAttribute
    {
        public WindowsFactAttribute()
        {
            if (!OperatingSystem.IsWindows())
            {
                Skip = "Reads INI files through kernel32: Windows only.";
            }
        }
    }
}
