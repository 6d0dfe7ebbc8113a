/*
 * Plain mutable data holder with a send flag and three string fields.
 */
namespace CrashReportingInterop
{
    public class GetCrashFeedbackEventArgs
    {
        /// <summary>
        /// Starts false until something sets it to true.
        /// </summary>
        public bool SendCrash = false;
        public string Comments;
        public string Name;
        public string Email;
    }
}
