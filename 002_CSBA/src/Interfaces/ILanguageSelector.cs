namespace CSBA.Interfaces
{
    /// <summary>
    /// Programmatic interface for launching the language selector dialog.
    /// </summary>
    public interface ILanguageSelector
    {
        /// <summary>
        /// Attempts to select a language for the bootstrapper.
        /// </summary>
        /// <returns></returns>
        bool SelectLanguage();
    }
}
