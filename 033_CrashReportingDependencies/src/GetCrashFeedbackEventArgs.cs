/*
 * Mutable payload that lets subscribers change the send decision and comments.
 */
namespace CrashReportingDependencies
{
    public class GetCrashFeedbackEventArgs
    {
        public bool SendCrash { get; set; }
        public string? Comments { get; set; }
    }
}
