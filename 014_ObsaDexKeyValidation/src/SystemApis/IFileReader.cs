/*
 * Contract for reading a named file's whole text as one string.
 */
namespace ObsaDex.KeyValidation.SystemApis
{
    public interface IFileReader
    {
        string GetStringIfExists(string fileName);
    }
}
