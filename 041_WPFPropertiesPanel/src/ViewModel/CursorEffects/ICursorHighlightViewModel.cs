/*
 * Contract for a cursor highlight view model. Each adjustable setting (color, opacity, size,
 * softness, ease in, ease out) pairs with an Is...Revertable flag and a revert command, and
 * RevertAllCommand sits alongside them. UpdateRevertableProperties takes a sequence of
 * PropertyType values to refresh those flags, and UpdateEaseInOutProperties takes ease timing
 * arguments.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

using WPFPropertiesPanel.Effects;

using WPFCommonFiles;

using WPFSharedFiles;
using InteropDependencies.PropertiesPanel;

namespace WPFPropertiesPanel.ViewModel.CursorEffects
{
    public interface ICursorHighlightViewModel
    {
        IBypassableEffectViewModel BypassableEffectViewModel { get; }
        Color Color { get; set; }
        bool ShouldShowColorSwatch { get; set; }
        bool IsColorRevertable { get; set; }
        double Opacity { get; set; }
        bool IsOpacityRevertable { get; set; }
        double Size { get; set; }
        bool IsSizeRevertable { get; set; }
        double Softness { get; set; }
        bool IsSoftnessRevertable { get; set; }
        double EaseIn { get; set; }
        /// <summary>
        /// Unlike the other revertable flags, the ease flags have no setter here, so callers of the
        /// interface cannot change them directly.
        /// </summary>
        bool IsEaseInRevertable { get; }
        double EaseOut { get; set; }
        bool IsEaseOutRevertable { get; }

        ICommand RevertAllCommand { get; }
        ICommand RevertColorCommand { get; }
        ICommand RevertOpacityCommand { get; }
        ICommand RevertSizeCommand { get; }
        ICommand RevertSoftnessCommand { get; }
        ICommand RevertEaseInCommand { get; }
        ICommand RevertEaseOutCommand { get; }

        void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties);
        void UpdateEaseInOutProperties(EaseInOutEventArgs args);
    }
}
