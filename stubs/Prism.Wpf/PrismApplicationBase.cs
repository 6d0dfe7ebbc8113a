// Stands in for Prism.PrismApplicationBase of the Prism.Wpf package.
using System.Windows;
using Prism.Events;
using Prism.Ioc;

namespace Prism
{
    /// <summary>
    /// Application base that sets up the container on startup. The steps run in this order:
    /// CreateContainerExtension, the framework registrations, RegisterTypes, CreateShell,
    /// InitializeShell (which makes the shell the main window) and OnInitialized (which shows it).
    /// </summary>
    public abstract class PrismApplicationBase : Application
    {
        private IContainerExtension _containerExtension;

        public IContainerProvider Container => _containerExtension;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            _containerExtension = CreateContainerExtension();
            RegisterRequiredTypes(_containerExtension);
            RegisterTypes(_containerExtension);

            var shell = CreateShell();
            if (shell != null)
            {
                InitializeShell(shell);
            }

            OnInitialized();
        }

        protected abstract IContainerExtension CreateContainerExtension();

        /// <summary>
        /// Registers the application's own types; the framework services are registered already.
        /// </summary>
        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);

        protected abstract Window CreateShell();

        protected virtual void InitializeShell(Window shell)
        {
            MainWindow = shell;
        }

        protected virtual void OnInitialized()
        {
            MainWindow?.Show();
        }

        private void RegisterRequiredTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterInstance(typeof(IContainerExtension), _containerExtension);
            containerRegistry.RegisterInstance(typeof(IContainerProvider), _containerExtension);
            containerRegistry.RegisterSingleton(typeof(IEventAggregator), typeof(EventAggregator));
        }
    }
}
