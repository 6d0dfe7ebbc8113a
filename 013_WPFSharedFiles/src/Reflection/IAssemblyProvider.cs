/*
 * Contract that returns wrapped assemblies, either for a given type or the entry assembly.
 */
using System;

using SystemInterface.Reflection;

namespace WPFSharedFiles.Reflection
{
    public interface IAssemblyProvider
    {
        IAssembly GetAssembly(Type type);
        IAssembly GetEntryAssembly();
    }
}
