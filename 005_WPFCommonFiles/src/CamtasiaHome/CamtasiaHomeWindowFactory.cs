/*
 * Creates a new home window on each call, each with a fresh view model from the injected
 * view-model factory, and returns it as IWindow.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using WPFSharedFiles.Wrappers;

namespace WPFCommonFiles.CamtasiaHome
{
    [ExcludeFromCodeCoverage]
    public class CamtasiaHomeWindowFactory : ICamtasiaHomeWindowFactory
    {
        public CamtasiaHomeWindowFactory(IHomeWindowViewModelFactory homeWindowViewModelFactory)
        {
            _homeWindowViewModelFactory = homeWindowViewModelFactory ?? throw new ArgumentNullException(nameof(homeWindowViewModelFactory));
        }

        public IWindow CreateWindow()
        {
            return new CamtasiaHome(_homeWindowViewModelFactory.CreateHomeWindowViewModel());
        }

        private readonly IHomeWindowViewModelFactory _homeWindowViewModelFactory;
    }
}
