using System;
using System.IO;
using System.Reflection;

namespace CamtasiaRecorder
{
    /// <summary>
    /// Lets the recorder load assemblies that an upgrade left beside it rather than where the
    /// runtime looks: a failed load is retried from the recorder's own folder.
    /// </summary>
    internal static class UpgradeWorkaroundsResolver
    {
        public static void Register()
        {
            AppDomain.CurrentDomain.AssemblyResolve += OnAssemblyResolve;
        }

        private static Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
        {
            var path = Path.Combine(AppContext.BaseDirectory, new AssemblyName(args.Name).Name + ".dll");
            return File.Exists(path) ? Assembly.LoadFrom(path) : null;
        }
    }
}
