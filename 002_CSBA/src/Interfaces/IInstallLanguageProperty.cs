namespace CSBA.Interfaces
{
    /// <summary>
    /// Interface that defines the ability to set the installation language used by BA during
    /// installation time.  NOTE:  This is different than the present language the bootstrapper
    /// application uses during pre-install.
    /// </summary>
    public interface IInstallLanguageProperty
    {
        /// <summary>
        /// Sets the language variable set in the bootstrapper, TSC_LANG.
        /// </summary>
        /// <param name="language">Language to set inside bootstrapper with</param>
        void SetInstallLanguage(System.Globalization.CultureInfo language);
    }
}
