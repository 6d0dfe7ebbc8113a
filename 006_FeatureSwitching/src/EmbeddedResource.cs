using System.IO;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace FeatureSwitching
{
    /// <summary>
    /// Reads embedded resources.
    /// </summary>
    public static class EmbeddedResource
    {
        /// <summary>
        /// Read the specified resource as a deserialized JSON file.
        /// </summary>
        public static dynamic ReadAsJson(Assembly assembly, string resourceName)
        {
            // Kept outside the using block so the finally clause can dispose the stream if the
            // reader constructor throws before taking ownership of it.
            Stream? stream = null;
            try
            {
                stream = assembly.GetManifestResourceStream(resourceName);
                using (var streamReader = new StreamReader(stream))
                {
                    // The reader now owns the stream and disposes it, so clearing the local keeps
                    // the finally clause from disposing it a second time.
                    stream = null;
                    return JObject.Parse(streamReader.ReadToEnd());
                }
            }
            finally
            {
                stream?.Dispose();
            }
        }
    }
}
