/*
 * Adds query helpers to the directory abstractions: whether a path holds files or any entries at
 * all, and the total byte size of a directory tree summed recursively.
 */
using System.Linq;
using SystemInterface.IO;

namespace SharedManagedTypes.IOHelpers
{
    public static class DirectoryExtensions
    {
        public static bool ContainsFiles(this IDirectory directory, string directoryPath)
        {
            // Exists is checked first, so a missing path yields false without reaching GetFiles.
            return directory.Exists(directoryPath) && 
                   directory.GetFiles(directoryPath).Any();
        }
        
        public static bool ContainsDirectoriesOrFiles(this IDirectory directory, string directoryPath)
        {
            return directory.Exists(directoryPath) && 
                   directory.GetFileSystemEntries(directoryPath).Any();
        }

        public static long GetDirectorySize(this IDirectoryInfo directoryInfo) 
        {  
            var size = 0L;
            // Any failure at this level ends its walk and returns the bytes counted so far. Each
            // nested call has its own catch, so a failure inside a subdirectory only drops the
            // rest of that subtree.
            try
            {
                if (!directoryInfo.Exists)
                {
                    return 0;
                }
                foreach (var item in directoryInfo.GetFiles())
                {
                    size += item.Length;
                }
                foreach (var item in directoryInfo.GetDirectories())
                {
                    size += item.GetDirectorySize();
                }
            }
            catch {}

            return size;
        }  
    }
}
