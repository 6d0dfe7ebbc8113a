/*
 * Loads and saves one preferences object of type T as XML at a fixed path. Preferences starts as a
 * new T, Read replaces it from the file, and Write stores it back. ResetPreferences returns it to
 * defaults in memory only.
 */
using System.IO;
using System.Xml.Serialization;

namespace PluginCommon.Utils
{
    /// <summary>
    /// Keeps preferences of type T in an XML file; defaults are used when the file is missing or
    /// can't be read.
    /// </summary>
    public class PreferencesManager<T> : IPreferencesManager<T> where T : class, new()
    {
        private readonly string _filePath;

        public PreferencesManager(string filePath)
        {
            _filePath = filePath;
            Preferences = new T();
        }

        public T Preferences { get; private set; }

        public void Read()
        {
            try
            {
                using (var stream = File.OpenRead(_filePath))
                    Preferences = (T)new XmlSerializer(typeof(T)).Deserialize(stream) ?? new T();
            }
            catch (IOException)
            {
                // Covers a missing file or folder and other I/O failures.
                Preferences = new T();
            }
            catch (System.InvalidOperationException)
            {
                // XmlSerializer reports malformed or mismatched XML with this exception; other
                // exception types reach the caller.
                Preferences = new T();
            }
        }

        public bool Write()
        {
            try
            {
                // The folder is created first so a save into a new location does not fail;
                // File.Create then replaces any existing file.
                Directory.CreateDirectory(Path.GetDirectoryName(_filePath));
                using (var stream = File.Create(_filePath))
                    new XmlSerializer(typeof(T)).Serialize(stream, Preferences);
                return true;
            }
            catch (IOException)
            {
                // Only I/O failures become false, and the Preferences object is left as it was.
                return false;
            }
        }

        public void ResetPreferences()
        {
            Preferences = new T();
        }
    }
}
