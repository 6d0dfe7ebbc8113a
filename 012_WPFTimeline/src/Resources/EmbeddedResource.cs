using System.IO;
using System.Reflection;

namespace WPFTimeline.ResourceLoading
{
    /// <summary>
    /// Reads text resources embedded in this assembly.
    /// </summary>
    public static class EmbeddedResource
    {
        /// <summary>
        /// Gets the text of the embedded resource whose name ends with the given name.
        /// </summary>
        /// <param name="name">The end of the resource name.</param>
        /// <returns>The resource text, or an empty string if it was not found.</returns>
        public static string GetString(string name)
        {
            return GetString(typeof(EmbeddedResource).Assembly, name);
        }

        private static string GetString(Assembly assembly, string name)
        {
            // The reader owns the resource stream, so disposing it here also closes the stream.
            using (var reader = GetStream(assembly, name))
            {
                return reader == null ? string.Empty : reader.ReadToEnd();
            }
        }

        private static StreamReader? GetStream(Assembly assembly, string name)
        {
            foreach (var resourceName in assembly.GetManifestResourceNames())
            {
                // The first resource whose name ends with the given text is used, so a short name
                // can match a different resource that ends the same way.
                if (resourceName.EndsWith(name))
                {
                    var stream = assembly.GetManifestResourceStream(resourceName);
                    if (stream != null)
                    {
                        return new StreamReader(stream);
                    }

                    // If a name matches but no stream can be opened, no other resource is tried
                    // and the caller receives an empty string.
                    return null;
                }
            }

            return null;
        }
    }
}
