using System;
using System.Windows.Input;
using InteropDependencies.Effects;
using Prism.Mvvm;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;

namespace WPFPropertiesPanel.Effects
{
    /// <summary>
    /// Bypass (enable/disable) state of one effect of the selection, found by its model name.
    /// </summary>
    public class BypassableEffectViewModel : BindableBase, IBypassableEffectViewModel
    {
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly EffectDef _effectDef;
        private ICommand _setBypassAttributeValuesCommand;
        private bool _isBypassed;

        public BypassableEffectViewModel(IPropertiesPanel propertiesPanel, EffectDef effectDef)
        {
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _effectDef = effectDef ?? throw new ArgumentNullException(nameof(effectDef));
        }

        /// <summary>
        /// Toggles the bypass state of every effect of this kind in the selection.
        /// </summary>
        public ICommand SetBypassAttributeValuesCommand => _setBypassAttributeValuesCommand ??
            (_setBypassAttributeValuesCommand = new RelayCommand(() => _propertiesPanel.SetEffectBypassAttributeValues(_effectDef.ModelName, !IsBypassed), () => true));

        public bool IsBypassed
        {
            get => _isBypassed;
            private set => SetProperty(ref _isBypassed, value);
        }

        public void UpdateIsBypassed()
        {
            IsBypassed = _propertiesPanel.IsAllEffectsOfTypeBypassed(_effectDef.ModelName);
        }
    }
}
