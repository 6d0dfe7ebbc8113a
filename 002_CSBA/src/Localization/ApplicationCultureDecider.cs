using System;

namespace CSBA.Localization
{
    /// <summary>
    /// Decides which language code to start with.
    /// </summary>
    public static class ApplicationCultureDecider
    {
        /// <summary>
        /// Return the commandLine language code, if it is specified. Other-wise, previously installed language code will be returned.
        /// </summary>
        /// <param name="previouslyInstalledLanguageCode">Can  be null or empty if it is fresh install!</param>
        public static string GetInitializedLanguageCode(string commandLineLanguageCode, string previouslyInstalledLanguageCode)
        {
            // A whitespace-only command-line code counts as absent. The result can be null or
            // empty when neither source gives a code.
            return string.IsNullOrWhiteSpace(commandLineLanguageCode)
                ? previouslyInstalledLanguageCode
                : commandLineLanguageCode;
        }

        /// <summary>
        /// Sets the language for the installation, if previously installed language code is empty (or null)
        /// </summary>
        /// <param name="previouslyInstalledLanguageCode">Can  be null or empty if it is fresh install!</param>
        public static void SetInstallLanguageIfNecessary(string previouslyInstalledLanguageCode, Action setterAction)
        {
            // The setter runs only on a fresh install, so an earlier install's language is never
            // overwritten.
            if (string.IsNullOrWhiteSpace(previouslyInstalledLanguageCode))
            {
                setterAction();
            }
        }

    }
}
