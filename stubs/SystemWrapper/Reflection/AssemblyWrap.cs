// Stands in for SystemWrapper.Reflection.AssemblyWrap of the SystemWrapper package (assembly SystemWrapper).
using System;
using System.Reflection;
using SystemInterface.IO;
using SystemInterface.Reflection;
using SystemWrapper.IO;

namespace SystemWrapper.Reflection
{
    /// <summary>
    /// Wraps a System.Reflection.Assembly.
    /// </summary>
    public class AssemblyWrap : IAssembly
    {
        private readonly Assembly _assembly;

        public AssemblyWrap(Assembly assembly)
        {
            _assembly = assembly;
        }

        public Type[] GetExportedTypes()
        {
            return _assembly.GetExportedTypes();
        }

        public string[] GetManifestResourceNames()
        {
            return _assembly.GetManifestResourceNames();
        }

        /// <summary>
        /// Null when the assembly has no such resource, as Assembly.GetManifestResourceStream.
        /// </summary>
        public IStream GetManifestResourceStream(string name)
        {
            var stream = _assembly.GetManifestResourceStream(name);
            return stream == null ? null : new StreamWrap(stream);
        }
    }
}
