/*
 * Builds the list of protocol handlers by reflection at construction. It takes every exported
 * non-interface type in the assembly that contains this class and is assignable to
 * IProtocolHandler, resolves each through the supplied factory function, and adds the result. This
 * class fills the list only once, in its constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WPFSharedFiles.Reflection;

namespace WPFCommonFiles.Protocol.ProtocolHandlers
{
    public class ProtocolHandlerRegistry : IProtocolHandlerRegistry
    {
        private readonly Func<Type, object> _resolveDependencyFunc;
        private readonly IAssemblyProvider _assemblyProvider;

        public List<IProtocolHandler> RegisteredHandlers { get; } = new List<IProtocolHandler>();

        public ProtocolHandlerRegistry(Func<Type, object> resolveDependencyFunc, IAssemblyProvider assemblyProvider)
        {
            _resolveDependencyFunc = resolveDependencyFunc ?? throw new ArgumentNullException(nameof(resolveDependencyFunc));
            _assemblyProvider = assemblyProvider ?? throw new ArgumentNullException(nameof(assemblyProvider));

            // Registration runs inside the constructor, so the factory must already be able to
            // resolve every handler type and its dependencies when the registry is created.
            RegisterProtocolHandlers();
        }

        private void RegisterProtocolHandlers()
        {
            foreach (IProtocolHandler handler in GetProtocolHandlers())
            {
                RegisteredHandlers.Add(handler);
            }
        }

        private IEnumerable<IProtocolHandler> GetProtocolHandlers()
        {
            return _assemblyProvider.GetAssembly(typeof(ProtocolHandlerRegistry)).GetExportedTypes()
                .Where(t => typeof(IProtocolHandler).IsAssignableFrom(t) && !t.IsInterface)
                .Select(t => (IProtocolHandler)_resolveDependencyFunc(t));
        }
    }
}
