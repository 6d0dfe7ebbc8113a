/*
 * Crash reporting constants: folder names for native and managed crash data, and a submission
 * token string.
 */
namespace WPFSharedFiles.CrashReporting
{
    public static class CrashReportingDefines
    {
        public const string NativeCrashDirectory = "CrashReportingNative";
        public const string ManagedCrashDirectory = "CrashReporting";
        public const string SubmissionToken = "SUBMISSION_TOKEN_PLACEHOLDER";
    }
}
