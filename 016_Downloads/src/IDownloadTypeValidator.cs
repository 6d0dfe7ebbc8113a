/*
 * Declares one contract that takes a file extension string and returns a yes-or-no answer.
 */
namespace Downloads
{
    public interface IDownloadTypeValidator
    {
        bool Validate(string fileExtension);
    }
}
