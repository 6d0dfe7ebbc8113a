/*
 * Picks an encoding under which a zip file's entry names read cleanly: strict UTF-8 first, then
 * code page 437, each with exception fallbacks. It returns null when neither works.
 */
using System.IO.Compression;
using System.Text;
namespace SharedManagedTypes.Zip
{
    public class EncodingFinder : IEncodingFinder
    {
        public Encoding FindProperEncodingOpenZipFile(string zipFile)
        {
            UTF8Encoding customUTF8Encoding = new UTF8Encoding(false, true);
            if (IsEncodingCorrect(zipFile, customUTF8Encoding))
            {
                return customUTF8Encoding;
            }
            Encoding byteArrayConversion = Encoding.GetEncoding(
                437,
                new EncoderExceptionFallback(),
                new DecoderExceptionFallback());
            if (IsEncodingCorrect(zipFile, byteArrayConversion))
            {
                return byteArrayConversion;
            }
            return null;
        }
        private bool IsEncodingCorrect(string zipFile, Encoding encoding)
        {
            // Opening sits outside the try, so a failure to open the file reaches the caller
            // instead of counting as a mismatch.
            using (ZipArchive archive = ZipFile.Open(zipFile, ZipArchiveMode.Read, encoding))
            {
                try
                {
                    foreach (ZipArchiveEntry entry in archive.Entries)
                    {
                        // A question mark in any entry name counts as a failed decode, as does any
                        // exception thrown while the entries are read.
                        if (entry.FullName.Contains("?"))
                        {
                            return false;
                        }
                    }
                }
                catch
                {
                    return false;
                }
            }
            return true;
        }
    }
}
