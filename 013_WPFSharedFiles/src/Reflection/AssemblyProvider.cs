/*
 * Hands out reflection assemblies, either the one that defines a given type or the process entry
 * assembly, each wrapped in an AssemblyWrap behind the IAssembly interface.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using SystemInterface.Reflection;
using SystemWrapper.Reflection;

namespace WPFSharedFiles.Reflection
{
    [ExcludeFromCodeCoverage]
    public class AssemblyProvider : IAssemblyProvider
    {
        public IAssembly GetAssembly(Type type)
        {
            return new AssemblyWrap(Assembly.GetAssembly(type));
        }

        public IAssembly GetEntryAssembly()
        {
            return new AssemblyWrap(Assembly.GetEntryAssembly());
        }
    }
}
