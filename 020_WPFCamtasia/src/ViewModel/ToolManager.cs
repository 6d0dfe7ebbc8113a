using System;
using WPFCommonFiles;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.ViewModel;

namespace WPFCamtasia.ViewModel
{
    /// <summary>
    /// The editor's tool manager, the tool panel's data context (MainWindow sets it). The active
    /// tool is the tool switcher's current tool; while the editor is locked, IsEditorLocked tells
    /// the tools to ignore editing input.
    /// </summary>
    public class ToolManager : ViewModelBase, IToolManager
    {
        private readonly IToolSwitcher _toolSwitcher;
        private bool _isEditorLocked;

        public ToolManager(IToolSwitcher toolSwitcher, VoiceNarration.INarrationViewModel narrationVM)
        {
            _toolSwitcher = toolSwitcher ?? throw new ArgumentNullException(nameof(toolSwitcher));
            NarrationVM = narrationVM ?? throw new ArgumentNullException(nameof(narrationVM));
        }

        public VoiceNarration.INarrationViewModel NarrationVM { get; }

        public bool IsAnyToolActive => _toolSwitcher.CurrentTool != null;

        public bool IsEditorLocked
        {
            get => _isEditorLocked;
            private set => SetProperty(ref _isEditorLocked, value);
        }

        public void Initialize()
        {
            _toolSwitcher.ActiveToolChanged += OnActiveToolChanged;
        }

        public void CleanUp()
        {
            _toolSwitcher.ActiveToolChanged -= OnActiveToolChanged;
        }

        public void SetEditorLocked(bool isLocked)
        {
            IsEditorLocked = isLocked;
        }

        private void OnActiveToolChanged(object sender, ToolChangeEventArgs e)
        {
            OnPropertyChanged(nameof(IsAnyToolActive));
        }
    }
}
