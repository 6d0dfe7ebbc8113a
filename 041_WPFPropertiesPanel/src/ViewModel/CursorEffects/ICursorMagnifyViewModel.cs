/*
 * Contract for a cursor magnify view model. Size, zoom, shadow, softness, ease in and ease out
 * each come with an Is...Revertable flag and a revert command, next to a RevertAllCommand. The
 * revertable flags are refreshed from a sequence of PropertyType values, and ease timing arrives
 * through EaseInOutEventArgs.
 */
using System.Collections.Generic;
using System.Windows.Input;

using WPFPropertiesPanel.Effects;

using WPFCommonFiles;

using WPFSharedFiles;
using InteropDependencies.PropertiesPanel;

namespace WPFPropertiesPanel.ViewModel.CursorEffects
{
    public interface ICursorMagnifyViewModel
    {
        IBypassableEffectViewModel BypassableEffectViewModel { get; }
        double Size { get; set; }
        bool IsSizeRevertable { get; set; }
        double Zoom { get; set; }
        bool IsZoomRevertable { get; set; }
        double Shadow { get; set; }
        bool IsShadowRevertable { get; set; }
        double Softness { get; set; }
        bool IsSoftnessRevertable { get; set; }
        double EaseIn { get; set; }
        /// <summary>
        /// Like IsEaseOutRevertable, this flag is read-only through the interface, unlike the
        /// settable flags of the other settings.
        /// </summary>
        bool IsEaseInRevertable { get; }
        double EaseOut { get; set; }
        bool IsEaseOutRevertable { get; }

        ICommand RevertAllCommand { get; }
        ICommand RevertSizeCommand { get; }
        ICommand RevertZoomCommand { get; }
        ICommand RevertShadowCommand { get; }
        ICommand RevertSoftnessCommand { get; }
        ICommand RevertEaseInCommand { get; }
        ICommand RevertEaseOutCommand { get; }

        void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties);
        void UpdateEaseInOutProperties(EaseInOutEventArgs args);

    }
}
