/*
 * Edit-all-animations toggle: a settable mode flag with a change event and a toggle command,
 * visibility flags for effects and annotations, and UpdateUI.
 */
using System;
using System.Windows.Input;

namespace WPFCommonFiles.EditAllAnimations
{
    public interface IEditAllAnimationsViewModel
    {
        bool EditAllAnimations { get; set; }
        bool EditAllAnimationsButtonsAreVisible { get; set; }
        bool EditAllAnimationsButtonIsVisibleForEffects { get; set; }
        bool EditAllAnimationsButtonIsVisibleForAnnotations { get; set; }
        void UpdateUI();
        event EventHandler EditAllAnimationsChanged;
        ICommand EditAllAnimationsToggledCommand { get; }
    }
}
