/*
 * Supplies two separate cache folders under local app data, one for native and one for managed
 * crash data, fixed at type initialization.
 */
using WPFSharedFiles.Paths;
using System.IO;

namespace WPFSharedFiles.CrashReporting;
public static class CrashReportingPathProvider
{
    public static string NativeCachePath { get; } = Path.Combine(CamtasiaPathProvider.LocalAppData, "CrashReportingNative");
    public static string ManagedCachePath { get; } = Path.Combine(CamtasiaPathProvider.LocalAppData, "CrashReporting");
}
