using System.Runtime.CompilerServices;
using System.Windows;
using WPFSharedFiles;

namespace CamtasiaRecorder
{
    internal static class Program
    {
        [System.STAThread]
        public static int Main()
        {
            // Register upgrade workarounds and resolve relative paths in assemblies
            // This needs to happen before any other code is executed
            UpgradeWorkaroundsResolver.Register();

            // Putting app initialization into a separate method will force the CLR to resolve and initialize the upgrade workarounds and relative paths first, thereby allowing the application to be initialized correctly
            return RunApp();
        }

        /// <summary>
        /// Without NoInlining, the JIT could inline this into Main and resolve RecorderApp's types
        /// before Register has run.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int RunApp()
        {
            var app = new RecorderApp();
            app.InitializeComponent();
            app.Run();
            // Always 0, however the application ends.
            return 0;
        }
    }
}
