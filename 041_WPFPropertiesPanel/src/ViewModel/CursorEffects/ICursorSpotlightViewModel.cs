/*
 * Contract for a cursor spotlight view model. Color, size, softness, saturation, opacity, blur,
 * ease in and ease out each pair a value with an Is...Revertable flag and a revert command, plus a
 * RevertAllCommand; ShouldShowColorSwatch sits next to the color. UpdateRevertableProperties takes
 * a sequence of PropertyType values to refresh the flags, and UpdateEaseInOutProperties takes ease
 * timing arguments.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

using WPFPropertiesPanel.Effects;

using WPFCommonFiles;

using InteropDependencies.PropertiesPanel;
using WPFSharedFiles;

namespace WPFPropertiesPanel.ViewModel.CursorEffects
{
    public interface ICursorSpotlightViewModel
    {
        IBypassableEffectViewModel BypassableEffectViewModel { get; }
        Color Color { get; set; }
        bool ShouldShowColorSwatch { get; set; }
        bool IsColorRevertable { get; set; }
        double Size { get; set; }
        bool IsSizeRevertable { get; set; }
        double Softness { get; set; }
        bool IsSoftnessRevertable { get; set; }
        double Saturation { get; set; }
        bool IsSaturationRevertable { get; set; }
        double Opacity { get; set; }
        bool IsOpacityRevertable { get; set; }
        double Blur { get; set; }
        bool IsBlurRevertable { get; set; }
        double EaseIn { get; set; }
        /// <summary>
        /// The two ease flags expose only getters, so consumers of the interface can read them but
        /// cannot assign them, unlike the other revertable flags.
        /// </summary>
        bool IsEaseInRevertable { get; }
        double EaseOut { get; set; }
        bool IsEaseOutRevertable { get; }

        ICommand RevertAllCommand { get; }
        ICommand RevertColorCommand { get; }
        ICommand RevertSizeCommand { get; }
        ICommand RevertSoftnessCommand { get; }
        ICommand RevertSaturationCommand { get; }
        ICommand RevertOpacityCommand { get; }
        ICommand RevertBlurCommand { get; }
        ICommand RevertEaseInCommand { get; }
        ICommand RevertEaseOutCommand { get; }

        void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties);
        void UpdateEaseInOutProperties(EaseInOutEventArgs args);
    }
}
