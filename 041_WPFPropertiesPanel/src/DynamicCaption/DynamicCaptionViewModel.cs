using System;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.ViewModel;

namespace WPFPropertiesPanel.DynamicCaption
{
    /// <summary>
    /// The dynamic caption section: on each engine UpdateUI it reads from the dynamic caption gate
    /// whether a dynamic caption is selected, and the name of its style.
    /// </summary>
    public class DynamicCaptionViewModel : ViewModelBase, IDynamicCaptionViewModel
    {
        private readonly IDynamicCaptionGate _dynamicCaptionGate;
        private bool _isDynamicCaptionSelected;
        private string _displayName = string.Empty;

        public DynamicCaptionViewModel(IDynamicCaptionGate dynamicCaptionGate)
        {
            _dynamicCaptionGate = dynamicCaptionGate ?? throw new ArgumentNullException(nameof(dynamicCaptionGate));
        }

        public bool IsDynamicCaptionSelected
        {
            get => _isDynamicCaptionSelected;
            private set => SetProperty(ref _isDynamicCaptionSelected, value);
        }

        public string DisplayName
        {
            get => _displayName;
            private set => SetProperty(ref _displayName, value);
        }

        public void UpdateUI()
        {
            IsDynamicCaptionSelected = _dynamicCaptionGate.IsDynamicCaptionSelected();
            DisplayName = IsDynamicCaptionSelected
                ? _dynamicCaptionGate.GetSelectedDynamicCaptionVisualizerCalloutDisplayName()
                : string.Empty;
        }
    }
}
