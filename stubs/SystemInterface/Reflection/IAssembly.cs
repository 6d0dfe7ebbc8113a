// Stands in for SystemInterface.Reflection.IAssembly of the SystemWrapper package (assembly SystemInterface).
using System;
using SystemInterface.IO;

namespace SystemInterface.Reflection
{
    /// <summary>
    /// A loaded assembly, as System.Reflection.Assembly.
    /// </summary>
    public interface IAssembly
    {
        Type[] GetExportedTypes();

        string[] GetManifestResourceNames();

        IStream GetManifestResourceStream(string name);
    }
}
