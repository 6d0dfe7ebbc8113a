using System;
using System.IO;

namespace Routines.Utils;

public class UniqueNameCreator
{
    /// <summary>
    /// Creates a unique name for the given file path using folder and file existence as a check.
    /// </summary>
    public string GetUniqueFileName(string initialPath)
    {
        string directory = Path.GetDirectoryName(initialPath);
        // A bare file name gives an empty directory, so candidates stay relative.
        if (directory.Length > 0 && !directory.EndsWith(@"\"))
        {
            directory += @"\";
        }
        string name = Path.GetFileNameWithoutExtension(initialPath);
        string suffix = Path.GetExtension(initialPath);
        string resultPath = initialPath;
        int fileIndex = 1;
        while (File.Exists(resultPath))
        {
            // For "C:\a\r.txt", tries "C:\a\r(1).txt", then "(2)", and so on. A free path is
            // returned unchanged.
            resultPath = $"{directory}{name}({fileIndex++}){suffix}";
        }

        return resultPath;
    }
    /// <summary>
    /// Creates a unique name for the given file path using <see cref="System.IO.File.Exists(string)"/> method.
    /// </summary>
    public string CreateUniqueFilePath(string directory, string filenameWithExtension)
    {
        return CreateUniqueFilePath(directory, filenameWithExtension, File.Exists);
    }
    /// <summary>
    /// Creates a unique name with the specified file existence check method.
    /// </summary>
    public string CreateUniqueFilePath(string directory, string filenameWithExtension, Func<string, bool> fileExists)
    {
        // Ensure the directory ends with a directory separator
        if (!directory.EndsWith(Path.DirectorySeparatorChar.ToString()))
        {
            // With the trailing separator, GetDirectoryName returns this directory instead of its
            // parent: "C:\a" becomes "C:\a\", then "C:\a".
            directory += Path.DirectorySeparatorChar;
        }
        
        // Extract the full directory path
        string directoryPath = Path.GetDirectoryName(directory);

        // Extract the base name and extension from filenameWithExtension
        string baseName = Path.GetFileNameWithoutExtension(filenameWithExtension);
        string extension = Path.GetExtension(filenameWithExtension);

        // Combine the full path
        string resultPath = Path.Combine(directoryPath, baseName + extension);

        // Check file existence and create a unique name if it exists
        int fileIndex = 1;
        // Nothing is created. The loop ends only when fileExists returns false.
        while (fileExists(resultPath))
        {
            resultPath = Path.Combine(directoryPath, $"{baseName}({fileIndex++}){extension}");
        }

        return resultPath;
    }
}
