/*
 * Declares the bindable contract for a right-click sound effect. It mirrors
 * ILeftClickSoundViewModel: a ClickSound list, the chosen file name and the volume with revertable
 * flags and revert commands, a preview command and a bypass view model.
 */
using InteropDependencies.PropertiesPanel;
using System.Collections.Generic;
using System.Windows.Input;
using ClickSound = WPFPropertiesPanel.ViewModel.CursorEffects.ClickSound;

namespace WPFPropertiesPanel.CursorEffects
{
    public interface IRightClickSoundViewModel
    {
        WPFPropertiesPanel.Effects.IBypassableEffectViewModel BypassableEffectViewModel { get; }
        /// <summary>
        /// Read-only; only FileName is settable.
        /// </summary>
        IEnumerable<ClickSound> ClickSounds { get; }
        string FileName { get; set; }
        bool IsFileNameRevertable { get; set; }
        double Volume { get; set; }
        bool IsVolumeRevertable { get; set; }

        ICommand RevertAllCommand { get; }
        ICommand RevertFileNameCommand { get; }
        ICommand RevertVolumeCommand { get; }
        ICommand PreviewCommand { get; }

        void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties);
    }
}
