/*
 * Holds an expander's open state, which starts expanded, and exposes a command that flips it. The
 * command is created on first read and then reused, and its can-execute check always returns true.
 */
using System.Windows.Input;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace WPFPropertiesPanel.ViewModel
{
    public class PropertiesExpander : ViewModelBase, IPropertiesExpander
    {
        private ICommand _toggleExpanderCommand;

        private bool _isExpanded = true;

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set { SetProperty(ref _isExpanded, value); }
        }

        private void ToggleExpander()
        {
            IsExpanded = !IsExpanded;
        }

        public ICommand ToggleExpanderCommand
        {
            get
            {
                return _toggleExpanderCommand ??
                       (_toggleExpanderCommand = new RelayCommand(ToggleExpander, () => true));
            }
        }
    }
}
