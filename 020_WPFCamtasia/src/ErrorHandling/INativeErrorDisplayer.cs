using InteropDependencies.ErrorHandling;
using InteropDependencies.ExternalWebAccess;
using WPFCommonFiles.DataTypes;
using HelpTopics = InteropDependencies.ExternalWebAccess.HelpTopics;

namespace WPFCamtasia.ErrorHandling
{
    /// <summary>
    /// An interface that allows us to mock the actual error displayer, reduces duplicated code, and encapsulates functionality.
    /// </summary>
    public interface INativeErrorDisplayer
    {
        /// <summary>
        /// Displays the error.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <returns>True if the user was able to fix the error and try again. False if the user needs to stop the action that is causing an error.</returns>
        bool DisplayError(string message);

        /// <summary>
        /// Displays the error.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="buttonsToShow">The buttons to show.</param>
        bool DisplayError(string message, DialogButtonTypes buttonsToShow);

        /// <summary>
        /// Displays the error.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="buttonsToShow">The buttons to show.</param>
        bool DisplayError(string message, DialogButtonTypes buttonsToShow, HelpTopics helpTopic);
    }
}
