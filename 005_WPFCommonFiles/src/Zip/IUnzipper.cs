/*
 * Extracts the zip file at one path to an extraction path.
 */
namespace SharedManagedTypes.Zip
{
    public interface IUnzipper
    {
        void Unzip(string zipFilePath, string extractionFilePath);
    }
}
