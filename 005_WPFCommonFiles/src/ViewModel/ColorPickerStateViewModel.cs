/*
 * View model holding whether the color picker is open, plus the history freezer it was given. It
 * can also ask the properties panel to take focus back.
 */
using System;
using InteropDependencies;
using InteropDependencies.Project;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.ViewModel;
using InteropDependencies.PropertiesPanel;

namespace WPFCommonFiles.ViewModel
{
    public class ColorPickerStateViewModel : ViewModelBase, IColorPickerStateViewModel, IHistoryFreezerProvider
    {
        public IHistoryFreezer HistoryFreezer { get; private set; }

        private readonly IPropertiesPanel _propertiesPanel;

        private bool _isColorPickerOpen;

        public ColorPickerStateViewModel(IHistoryFreezer historyFreezer, IPropertiesPanel propertiesPanel)
        {
            // Both dependencies are required; a null one throws.
            HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
        }

        #region IColorPickerStateViewModel
        public bool IsColorPickerOpen
        {
            get { return _isColorPickerOpen; }
            // The value is stored through the base class's SetProperty.
            set { SetProperty(ref _isColorPickerOpen, value); }
        }

        /// <summary>
        /// This attempts to give focus back to the props panel.
        /// </summary>
        public void GiveFocusBackIfInEditingMode()
        {
            // The request is forwarded only when the panel reports itself ready; otherwise the
            // call does nothing.
            if (_propertiesPanel.IsReady)
            {
                _propertiesPanel.GiveFocusBackIfInEditingMode();
            }
        }
        #endregion
    }
}
