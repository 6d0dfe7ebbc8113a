using SystemInterface.IO;

namespace WPFCamtasia.Library
{
    /// <summary>
    /// The interface represents a class that is able to hide away the use of static 
    /// class FileStreamWithProgress 
    /// </summary>
    public interface IFileStreamWithProgressWrap
    {
        /// <summary>
        /// This method will call OpenFileStreamWithProgress method inside of 
        /// FileStreamWithProgress static class and return a stream interface type.
        /// </summary>
        /// <param name="path">This will specifie the string path of file we are opening.</param>
        /// <param name="readProgress">This will specifie IProgress of type int for read progress in FileStreamWithProgress call.</param>
        /// <param name="writeProgress">This will spcifie IProgress of type int for write progress in FileStreamWithProgress call.</param>
        /// <returns>return a Stream interface type that will be used to generate empty files later in code.</returns>
        IStream OpenFileStreamWithProgress(string path, System.IProgress<int> readProgress, System.IProgress<int> writeProgress);
    }
}
