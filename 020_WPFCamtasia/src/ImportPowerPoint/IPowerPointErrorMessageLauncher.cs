namespace WPFCamtasia.ImportPowerPoint
{
    /// <summary>
    /// Testable interface so that we can mock this ugly and annoying function call.
    /// </summary>
    public interface IPowerPointErrorMessageLauncher
    {
        /// <summary>
        /// The args are format arguments that are applied to the message.
        /// </summary>
        void ShowErrorMessageBox(string message, params object[] args);
    }
}
