using System;
using System.Windows.Input;
using InteropDependencies.Effects;
using WPFCommonViewModel.Command;
using IPropertiesPanel = WPFCommonFiles.Interfaces.IPropertiesPanel;

namespace WPFPropertiesPanel.Effects
{
    /// <summary>
    /// Deletes an effect from the selection through the properties panel gate; the command's
    /// parameter is the type of the effect whose section asks.
    /// </summary>
    public class EffectModifier : IEffectModifier
    {
        private readonly IPropertiesPanel _propertiesPanel;
        private ICommand _deleteEffectCommand;

        public EffectModifier(IPropertiesPanel propertiesPanel)
        {
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
        }

        public ICommand DeleteEffectCommand =>
            _deleteEffectCommand ??= new RelayCommand<EffectType>(_propertiesPanel.RemoveEffectsOfType);
    }
}
