using Routines;

namespace WPFCamtasia.ImportPowerPoint
{
    /// <summary>
    /// Keeps the static ErrorMessageBox call behind an interface so callers can swap it out in
    /// tests.
    /// </summary>
    public class PowerPointErrorMessageLauncher : IPowerPointErrorMessageLauncher
    {
        /// <summary>
        /// This class only exists to act as a mockable wrapper for this static call.
        /// Do not add anything else to this class.
        /// </summary>
        public void ShowErrorMessageBox(string message, params object[] args)
        {
            // Any formatting of args happens inside ErrorMessageBox.Show.
            ErrorMessageBox.Show(message, args);
        }
    }
}
