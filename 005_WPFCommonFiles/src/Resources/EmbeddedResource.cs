/*
 * Opens a manifest resource stream, reads it fully as text through the injected reader factory,
 * and parses it as a JSON object.
 */
using Newtonsoft.Json.Linq;
using SystemInterface.IO;
using SystemInterface.Reflection;

namespace WPFCommonFiles.ResourceLoading
{
	public static class EmbeddedResource
	{
		public static object ReadAsJson(IAssembly assembly, IStreamReaderFactory streamReaderFactory, string resourceName)
		{
			IStream stream = null;
			try
			{
				stream = assembly.GetManifestResourceStream(resourceName);
				using (var reader = streamReaderFactory.Create(stream))
				{
					// Clearing the local hands disposal to the reader's using block, so the
					// finally block disposes the stream only if Create threw before a reader
					// existed.
					stream = null;
					return JObject.Parse(reader.ReadToEnd());
				}
			}
			finally
			{
				stream?.Dispose();
			}
		}
	}
}
