/*
 * Reads a file beside the executing assembly into one string, returning an empty string instead of
 * throwing for the file and path errors caught below.
 */
using System;
using System.IO;
using System.Reflection;
using System.Security;
using System.Text;

namespace ObsaDex.KeyValidation.SystemApis
{
    public class SystemFileReader : IFileReader
    {
        #region IFileReader Members

        public string GetStringIfExists(string fileName)
        {
            try
            {
                var builder = new StringBuilder();
                string pathToRead = fileName;
                // CodeBase is a URI, so on Windows GetDirectoryName yields something like
                // "file:\C:\app\bin".
                string directory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
                // When no directory is found, fileName is read as given, relative to the current
                // directory.
                if (!string.IsNullOrEmpty(directory))
                {
                    directory = directory.Replace(@"file:\", string.Empty);
                    pathToRead = Path.Combine(directory, fileName);
                }
                string[] file = File.ReadAllLines(pathToRead);
                foreach (string line in file)
                {
                    // AppendLine rejoins lines with Environment.NewLine and adds one after the
                    // last line too.
                    builder.AppendLine(line);
                }
                return builder.ToString();
            }
            catch (System.ArgumentException)
            {
                // An empty result does not separate a missing file from an empty one.
                return string.Empty;
            }
            catch (PathTooLongException)
            {
                return string.Empty;
            }
            catch (DirectoryNotFoundException)
            {
                return string.Empty;
            }
            catch (IOException)
            {
                // This also covers FileNotFoundException, and must stay after its subclasses
                // above.
                return string.Empty;
            }
            catch (UnauthorizedAccessException)
            {
                return string.Empty;
            }
            catch (NotSupportedException)
            {
                return string.Empty;
            }
            catch (SecurityException)
            {
                return string.Empty;
            }
        }

        #endregion
    }
}
