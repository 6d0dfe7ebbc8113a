using System.Collections.ObjectModel;
using System.Windows;
using WPFCommonViewModel.ViewModel;

namespace PluginCommon.UI
{
    /// <summary>
    /// View model of a plugin dialog: its buttons and the layout of its content.
    /// </summary>
    public abstract class PluginDialogViewModel : ViewModelBase
    {
        public ObservableCollection<PluginButtonViewModel> Buttons { get; } = new ObservableCollection<PluginButtonViewModel>();

        public abstract double ContentWidth { get; }

        public abstract Thickness ContentMargin { get; }

        public abstract Thickness ButtonMargin { get; }
    }
}
