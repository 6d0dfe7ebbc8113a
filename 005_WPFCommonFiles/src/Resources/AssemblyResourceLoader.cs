/*
 * Reads embedded resources from the assembly that contains this class. It can list the manifest
 * resource names or parse a named resource as JSON through EmbeddedResource.ReadAsJson. The
 * injected provider resolves the assembly lazily on the first call to either method, and the
 * result is reused afterwards.
 */
using System.Diagnostics.CodeAnalysis;
using SystemInterface.IO;
using SystemInterface.Reflection;
using WPFSharedFiles.Reflection;

namespace WPFCommonFiles.ResourceLoading
{
	[ExcludeFromCodeCoverage]
	public class AssemblyResourceLoader : IAssemblyResourceLoader
	{
		private readonly IAssemblyProvider _assemblyProvider;
		private readonly IStreamReaderFactory _streamReaderFactory;
		private readonly System.Lazy<IAssembly> _assembly;

		/// <summary>
		/// System.Lazy built from a factory uses thread-safe initialization by default, so
		/// concurrent first calls resolve the assembly only once.
		/// </summary>
		private IAssembly Assembly => _assembly.Value;

		public AssemblyResourceLoader(IAssemblyProvider assemblyProvider, IStreamReaderFactory streamReaderFactory)
		{
			_assemblyProvider = assemblyProvider ?? throw new System.ArgumentNullException(nameof(assemblyProvider));
			_streamReaderFactory = streamReaderFactory ?? throw new System.ArgumentNullException(nameof(streamReaderFactory));
			// The add-ons are embedded in this assembly.
			_assembly = new System.Lazy<IAssembly>(() => _assemblyProvider.GetAssembly(typeof(AssemblyResourceLoader)));
		}

		public string[] GetResourceNames()
		{
			return Assembly.GetManifestResourceNames();
		}

		/// <summary>
		/// The value is the JObject returned by ReadAsJson, typed as dynamic so callers can read
		/// members by name without casting.
		/// </summary>
		public dynamic GetResourceAsJson(string name)
		{
			return EmbeddedResource.ReadAsJson(Assembly, _streamReaderFactory, name);
		}
	}
}
