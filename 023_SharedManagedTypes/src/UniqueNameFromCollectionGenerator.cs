using System.Collections.Generic;
using System.IO;
using NeverTranslateNS;

namespace SharedManagedTypes
{
    /// <summary>
    /// Makes a name unique within a given collection of names by adding "(n)", counting up from 1,
    /// in the way UniqueNameCreator does for paths on disk.
    /// </summary>
    public static class UniqueNameFromCollectionGenerator
    {
        /// <summary>
        /// The number goes at the end of the name, e.g. "Theme" becomes "Theme(1)".
        /// </summary>
        public static string GetUniqueName(string name, IEnumerable<string> existingNames)
        {
            return GetUniqueName(name, string.Empty, existingNames);
        }

        /// <summary>
        /// The number goes before the extension, e.g. "clip.mp4" becomes "clip(1).mp4".
        /// </summary>
        public static string GetUniqueFileName(string fileName, IEnumerable<string> existingNames)
        {
            var extension = Path.GetExtension(fileName);
            return GetUniqueName(fileName.Substring(0, fileName.Length - extension.Length), extension, existingNames);
        }

        private static string GetUniqueName(string name, string extension, IEnumerable<string> existingNames)
        {
            var names = new HashSet<string>(existingNames);
            var result = name + extension;
            var number = 1;
            while (names.Contains(result))
            {
                result = NeverTranslateClass.NeverTranslate(string.Format("{0}({1}){2}", name, number++, extension));
            }
            return result;
        }
    }
}
