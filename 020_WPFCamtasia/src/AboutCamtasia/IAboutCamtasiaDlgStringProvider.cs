namespace WPFCamtasia.AboutCamtasia
{
    /// <summary>
    /// An interface for classes that provide product-specific strings for the About Camtasia window to use
    /// </summary>
    public interface IAboutCamtasiaDlgStringProvider
    {
        /// <summary>
        /// The text displayed in "Header" block of the window - first block of bold text
        /// </summary>
        string Header { get; }

        /// <summary>
        /// INCLUDES THE VERSION NUMBER - The text displayed in the "Body" block of the window - second, italic block of text
        /// </summary>
        string BodyText { get; }
    }
}
