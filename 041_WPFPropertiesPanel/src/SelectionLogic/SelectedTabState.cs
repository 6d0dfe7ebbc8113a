using WPFCommonViewModel.ViewModel;

namespace WPFPropertiesPanel.SelectionLogic
{
    /// <summary>
    /// These four flags are read by SelectedTabManager to allow or fall back from tabs.
    /// UpdateSelectedTabs overwrites all of them together.
    /// </summary>
    public interface ISelectedTabState
    {
        bool ShowAnnotationTab { get; set; }
        bool ShowBasicCursorProperties { get; set; }
        bool ShowBehaviorsTab { get; set; }
        bool ShowTextTab { get; set; }
    }
    // This class keeps track of the state that allows us 
    // to determine which tabs and property panels should 
    // be shown in the properties panel. Since the state 
    // is used by several classes it has been extracted 
    // to this model class.
    public class SelectedTabState : ViewModelBase, ISelectedTabState
    {
        private bool _showAnnotationTab;
        public bool ShowAnnotationTab
        {
            get { return _showAnnotationTab; }
            set
            {
                SetProperty(ref _showAnnotationTab, value);
            }
        }
        private bool _ShowBasicCursorProperties;
        public bool ShowBasicCursorProperties
        {
            get { return _ShowBasicCursorProperties; }
            set
            {
                SetProperty(ref _ShowBasicCursorProperties, value);
            }
        }
        private bool _showBehaviorsTab;
        public bool ShowBehaviorsTab
        {
            get { return _showBehaviorsTab; }
            set
            {
                // Returning early means PropertyChanged is raised only when the value actually
                // differs.
                if (_showBehaviorsTab == value)
                    return;
                _showBehaviorsTab = value;
                OnPropertyChanged();
            }
        }
        private bool _showTextTab;
        public bool ShowTextTab
        {
            get { return _showTextTab; }
            set
            {
                SetProperty(ref _showTextTab, value);
            }
        }
    }
}
