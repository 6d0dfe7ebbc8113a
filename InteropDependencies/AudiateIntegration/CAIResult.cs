namespace InteropDependencies.AudiateIntegration
{
    /// <summary>
    /// The outcome of applying an edit list that came back from the external editor.
    /// </summary>
    public class CAIResult
    {
        public CAIResult(CAIResultStatus status, string details)
        {
            Status = status;
            Details = details;
        }

        public CAIResultStatus Status { get; }

        /// <summary>
        /// The engine's message for a failure; empty on success.
        /// </summary>
        public string Details { get; }
    }
}
