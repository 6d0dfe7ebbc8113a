using System;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.IO;
using System.Linq;
using System.Reflection;

namespace ObsaDex.ExtensibilityFramework.Composition
{
    /// <summary>
    /// Catalogs the parts of every assembly in a folder, skipping files that fail to load, so one
    /// broken or foreign DLL does not stop the others from being found.
    /// </summary>
    public class SafeDirectoryCatalog : ComposablePartCatalog
    {
        private readonly AggregateCatalog _catalog = new AggregateCatalog();

        public SafeDirectoryCatalog(string directory, ReflectionContext reflectionContext = null)
        {
            foreach (var file in Directory.EnumerateFiles(directory, "*.dll"))
            {
                AssemblyCatalog assemblyCatalog = null;
                try
                {
                    assemblyCatalog = reflectionContext == null ? new AssemblyCatalog(file) : new AssemblyCatalog(file, reflectionContext);
                    // Reading the parts loads the assembly's types, which is where a bad file
                    // fails.
                    assemblyCatalog.Parts.ToList();
                    _catalog.Catalogs.Add(assemblyCatalog);
                }
                catch (Exception ex) when (ex is ReflectionTypeLoadException || ex is BadImageFormatException || ex is FileLoadException)
                {
                    assemblyCatalog?.Dispose();
                }
            }
        }

        public override IQueryable<ComposablePartDefinition> Parts => _catalog.Parts;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _catalog.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
