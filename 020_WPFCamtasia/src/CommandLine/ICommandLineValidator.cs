namespace WPFCamtasia.CommandLine
{
    /// <summary>
    /// Represents an object that validates what is passed in from the command line.
    /// </summary>
    public interface ICommandLineValidator
    {
        /// <summary>
        /// Validates the specified file path from the command line.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns>True iff the filePath can be opened otherwise false.</returns>
        bool Validate(string filePath);
    }
}
