using System;
using System.IO;
using System.Windows;
using SupportTool.Main;

namespace SupportTool
{
    /// <summary>
    /// The support tool's start: one copy only, the products read from the configuration files
    /// shipped beside the tool, and the main window. A product name on the command line preselects it.
    /// </summary>
    static class App
    {
        [STAThread]
        static void Main()
        {
            ProcessHelper.RestrictToSingleInstance();

            var application = new Application();
            var window = new MainWindow
            {
                DataContext = new MainViewModel(new ConfigFileHelper(Path.Combine(AppContext.BaseDirectory, "Configs")))
            };
            application.Run(window);
        }
    }
}
