namespace WPFCamtasia.Features.ImportPowerPoint
{
    /// <summary>
    /// Shows error messages that occur while importing PowerPoint presentations
    /// </summary>
    public interface IPowerPointErrorMessageLauncher
    {
        /// <summary>
        /// Shows an error message box
        /// </summary>
        /// <param name="message">The message, optionally with format placeholders</param>
        /// <param name="args">The values for the format placeholders</param>
        void ShowErrorMessageBox(string message, params object[] args);
    }
}
