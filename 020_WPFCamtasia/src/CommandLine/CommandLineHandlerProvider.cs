/*
 * Finds the command-line handlers by reflection over the assembly that contains this provider and
 * builds each one through the supplied resolver function, on first access to CommandLineHandlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WPFSharedFiles.Reflection;

namespace WPFCamtasia.CommandLine
{
    public class CommandLineHandlerProvider : ICommandLineHandlerProvider
    {
        private readonly Func<Type, object> _resolveDependencyFunc;
        private readonly IAssemblyProvider _assemblyProvider;
        private readonly Lazy<IEnumerable<ICommandLineHandler>> _commandLineHandlers;
        public IEnumerable<ICommandLineHandler> CommandLineHandlers => _commandLineHandlers.Value;

        public CommandLineHandlerProvider(Func<Type, object> resolveDependencyFunc, IAssemblyProvider assemblyProvider)
        {
            _resolveDependencyFunc = resolveDependencyFunc ?? throw new ArgumentNullException(nameof(resolveDependencyFunc));
            _assemblyProvider = assemblyProvider ?? throw new ArgumentNullException(nameof(assemblyProvider));
            _commandLineHandlers = new Lazy<IEnumerable<ICommandLineHandler>>(InitializeCommandLineActionHandlers);
        }

        private IEnumerable<ICommandLineHandler> InitializeCommandLineActionHandlers()
        {
            // The Lazy caches this LINQ query, not its results, so each enumeration of
            // CommandLineHandlers reruns the reflection and calls the resolver for every type.
            var commandLineHandlers = _assemblyProvider
                .GetAssembly(typeof(CommandLineHandlerProvider))
                .GetExportedTypes()
                .Where(t => typeof(ICommandLineHandler).IsAssignableFrom(t) && !t.IsInterface && !t.IsAbstract)
                .OrderBy(t => typeof(ImportableMediaCommandLineHandlerBase).IsAssignableFrom(t))
                .Select(t => (ICommandLineHandler)_resolveDependencyFunc(t))
                .OfType<ICommandLineHandler>();

            return commandLineHandlers;
        }
    }
}
