/*
 * Resolves assembly load requests for the current AppDomain by serving assemblies embedded as
 * deflate-compressed manifest resources of this assembly. Attach hooks the AppDomain's
 * AssemblyResolve event to ResolveAssembly. ResolveAssembly first reuses a loaded assembly with
 * the same simple name and culture. If there is none, it looks up the lowercased name in the
 * resource tables filled by the static constructor, decompresses the matching resource and loads
 * it, together with its symbols when a symbols resource exists. Names that yield nothing are
 * remembered, so a later request for the same name returns null at once. All state is static and
 * shared by every request.
 */
namespace Costura
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.IO.Compression;
    using System.Reflection;

    internal static class AssemblyLoader
    {
        /// <summary>
        /// Holds full requested names that were not found embedded; a hit makes ResolveAssembly
        /// return null without searching. The key is the raw requested string, so the same assembly
        /// requested with a different version string is searched again.
        /// </summary>
        private static readonly Dictionary<string, bool> nullCache = new Dictionary<string, bool>();

        /// <summary>
        /// Maps a lowercase simple name to the manifest resource holding the compressed assembly.
        /// For satellite assemblies the culture name and a dot come first. It is filled once by the
        /// static constructor.
        /// </summary>
        private static readonly Dictionary<string, string> assemblyNames = new Dictionary<string, string>();
        /// <summary>
        /// Uses the same keys as assemblyNames, mapped to symbol resources; a key absent here, such
        /// as dynamicjson, means the assembly is loaded without symbols.
        /// </summary>
        private static readonly Dictionary<string, string> symbolNames = new Dictionary<string, string>();

        /// <summary>
        /// Returns null for an unresolved name, which leaves the runtime's load to fail. The
        /// loaded-assembly check comes before the resource lookup so an assembly already in the
        /// domain is not loaded a second time from resources.
        /// </summary>
        public static Assembly ResolveAssembly(string assemblyName)
        {
            if (nullCache.ContainsKey(assemblyName))
            {
                return null;
            }

            var requestedAssemblyName = new AssemblyName(assemblyName);

            var existingAssembly = ReadExistingAssembly(requestedAssemblyName);
            if (existingAssembly != null)
            {
                return existingAssembly;
            }

            var loadedAssembly = ReadFromEmbeddedResources(assemblyNames, symbolNames, requestedAssemblyName);

            if (loadedAssembly == null)
            {
                // cache names that we couldn't find embedded, so we don't do a bunch of work trying to 
                // load the same assembly multiple times
                nullCache.Add(assemblyName, true);

                // The fallback to a normal load by name runs only when the flags equal
                // Retargetable exactly, and after the name has already been cached as a miss.
                if (requestedAssemblyName.Flags == AssemblyNameFlags.Retargetable)
                {
                   loadedAssembly = Assembly.Load(requestedAssemblyName);
                }
            }

            return loadedAssembly;
        }

        /// <summary>
        /// Maps a missing culture to the empty string so that null and the invariant culture, whose
        /// name is empty, compare equal in ReadExistingAssembly.
        /// </summary>
        private static string CultureToString(CultureInfo culture)
        {
            if (culture == null)
            {
                return "";
            }

            return culture.Name;
        }

        /// <summary>
        /// Matches by simple name and culture only, both case-insensitive; version and public key
        /// token are ignored, so any loaded version satisfies the request. Returns the first match
        /// in GetAssemblies order, or null.
        /// </summary>
        private static Assembly ReadExistingAssembly(AssemblyName name)
        {
            var currentDomain = AppDomain.CurrentDomain;
            var assemblies = currentDomain.GetAssemblies();

            foreach (var assembly in assemblies)
            {
                var assemblyName = assembly.GetName();
                if (String.Equals(assemblyName.Name, name.Name, StringComparison.InvariantCultureIgnoreCase) && String.Equals(CultureToString(assemblyName.CultureInfo), CultureToString(name.CultureInfo), StringComparison.InvariantCultureIgnoreCase))
                {
                    return assembly;
                }
            }

            return null;
        }

        /// <summary>
        /// Copies in 81920-byte chunks until Read returns 0, which marks the end of the stream.
        /// </summary>
        private static void CopyTo(Stream source, Stream destination)
        {
            var array = new byte[81920];
            int count;
            while ((count = source.Read(array, 0, array.Length)) != 0)
            {
                destination.Write(array, 0, count);
            }
        }

        /// <summary>
        /// A name ending in ".zip" is read through a DeflateStream and fully decompressed into a
        /// MemoryStream rewound to position 0, so the caller reads from the start and can use its
        /// Length. The resource and deflate streams are disposed here; the returned stream belongs
        /// to the caller. Any other name returns the raw resource stream.
        /// </summary>
        private static Stream LoadStream(string fullname)
        {
            var executingAssembly = Assembly.GetExecutingAssembly();
            if (fullname.EndsWith(".zip"))
            {
                using (var stream = executingAssembly.GetManifestResourceStream(fullname))
                using (var compressionStream = new DeflateStream(stream, CompressionMode.Decompress))
                {
                    var memStream = new MemoryStream();
                    CopyTo(compressionStream, memStream);

                    memStream.Position = 0;
                    return memStream;
                }
            }

            return executingAssembly.GetManifestResourceStream(fullname);
        }

        /// <summary>
        /// Returns null when the key is not in the table, which ReadFromEmbeddedResources treats as
        /// not embedded.
        /// </summary>
        private static Stream LoadStream(Dictionary<string, string> resourceNames, string name)
        {
            string resourceName = null;
            if (resourceNames.TryGetValue(name, out resourceName))
            {
                return LoadStream(resourceName);
            }

            return null;
        }

        /// <summary>
        /// Sizes the buffer from Length, so the stream must be seekable, as the MemoryStream from
        /// LoadStream is.
        /// </summary>
        private static byte[] ReadStream(Stream stream)
        {
            byte[] buffer = new byte[stream.Length];
            stream.Read(buffer, 0, buffer.Length);
            return buffer;
        }

        /// <summary>
        /// Example: a request for Unity.Container with neutral culture gives the key
        /// "unity.container", which is found in both tables, so the dll and pdb resources are
        /// decompressed and passed to Assembly.Load together. A request with culture "de" gives
        /// "de.unity.container", which is not in the table, so null is returned.
        /// </summary>
        private static Assembly ReadFromEmbeddedResources(Dictionary<string, string> assemblyNames, Dictionary<string, string> symbolNames, AssemblyName requestedAssemblyName)
        {
            var assemblyName = requestedAssemblyName.Name.ToLowerInvariant();

            if (requestedAssemblyName.CultureInfo != null && !string.IsNullOrEmpty(requestedAssemblyName.CultureInfo.Name))
            {
                assemblyName = string.Format("{0}.{1}", requestedAssemblyName.CultureInfo.Name, assemblyName);
            }

            byte[] assemblyData;
            using (var stream = LoadStream(assemblyNames, assemblyName))
            {
                if (stream == null)
                {
                    return null;
                }

                assemblyData = ReadStream(stream);
            }

            using (var symbolsStream = LoadStream(symbolNames, assemblyName))
            {
                if (symbolsStream != null)
                {
                    var symbolsData = ReadStream(symbolsStream);

                    return Assembly.Load(assemblyData, symbolsData);
                }
            }

            // Reached when no symbols resource exists for the key.
            return Assembly.Load(assemblyData);
        }

        /// <summary>
        /// Must run before any code touches a type from an embedded assembly; each call adds
        /// another handler.
        /// </summary>
        public static void Attach()
        {
            AppDomain.CurrentDomain.AssemblyResolve += delegate(object sender, ResolveEventArgs e)
            {
                return ResolveAssembly(e.Name);
            };
        }

        /// <summary>
        /// Keys are lowercase to match the ToLowerInvariant lookup in ReadFromEmbeddedResources;
        /// Add throws on a duplicate key, which would fail the type initializer.
        /// </summary>
        static AssemblyLoader()
        {
            assemblyNames.Add("commonservicelocator", "costura.commonservicelocator.dll.zip");
            symbolNames.Add("commonservicelocator", "costura.commonservicelocator.pdb.zip");
            assemblyNames.Add("dynamicjson", "costura.dynamicjson.dll.zip");
            assemblyNames.Add("microsoft.practices.servicelocation", "costura.microsoft.practices.servicelocation.dll.zip");
            symbolNames.Add("microsoft.practices.servicelocation", "costura.microsoft.practices.servicelocation.pdb.zip");
            assemblyNames.Add("obsadex.cloudservices.secureapi", "costura.obsadex.cloudservices.secureapi.dll.zip");
            symbolNames.Add("obsadex.cloudservices.secureapi", "costura.obsadex.cloudservices.secureapi.pdb.zip");
            assemblyNames.Add("obsadex.dependencyinjection", "costura.obsadex.dependencyinjection.dll.zip");
            symbolNames.Add("obsadex.dependencyinjection", "costura.obsadex.dependencyinjection.pdb.zip");
            assemblyNames.Add("unity.abstractions", "costura.unity.abstractions.dll.zip");
            symbolNames.Add("unity.abstractions", "costura.unity.abstractions.pdb.zip");
            assemblyNames.Add("unity.configuration", "costura.unity.configuration.dll.zip");
            symbolNames.Add("unity.configuration", "costura.unity.configuration.pdb.zip");
            assemblyNames.Add("unity.container", "costura.unity.container.dll.zip");
            symbolNames.Add("unity.container", "costura.unity.container.pdb.zip");
            assemblyNames.Add("unity.interception.configuration", "costura.unity.interception.configuration.dll.zip");
            symbolNames.Add("unity.interception.configuration", "costura.unity.interception.configuration.pdb.zip");
            assemblyNames.Add("unity.interception", "costura.unity.interception.dll.zip");
            symbolNames.Add("unity.interception", "costura.unity.interception.pdb.zip");
            assemblyNames.Add("unity.registrationbyconvention", "costura.unity.registrationbyconvention.dll.zip");
            symbolNames.Add("unity.registrationbyconvention", "costura.unity.registrationbyconvention.pdb.zip");
            assemblyNames.Add("unity.servicelocation", "costura.unity.servicelocation.dll.zip");
            symbolNames.Add("unity.servicelocation", "costura.unity.servicelocation.pdb.zip");
        }
    }
}
