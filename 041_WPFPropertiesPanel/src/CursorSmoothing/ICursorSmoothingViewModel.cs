/*
 * Declares the cursor smoothing panel contract: easing and lingering toggles, delay and duration
 * values, revert commands and a bypass view model. UpdateCursorSmoothingRevertableProperties takes
 * PropertyType values, like the cursor effect interfaces do.
 */
using InteropDependencies.PropertiesPanel;
using System.Collections.Generic;
using System.Windows.Input;
using WPFPropertiesPanel.Effects;

namespace WPFPropertiesPanel.CursorSmoothing
{
    public interface ICursorSmoothingViewModel
    {
        IBypassableEffectViewModel BypassableEffectViewModel { get; }

        /// <summary>
        /// Paired with the nullable Easing below; Lingering pairs with IsLingeringIndeterminate in
        /// the same way.
        /// </summary>
        bool IsEasingIndeterminate { get; set; }
        bool IsEasingRevertable { get; set; }
        bool? Easing { get; set; }
        ICommand RevertEasingCommand { get;  }
        bool IsLingeringIndeterminate { get; set; }
        ICommand RevertLingeringCommand { get; }
        bool? Lingering { get; set; }
        bool IsDelayRevertable { get; set; }
        double Delay { get; set; }
        bool IsDurationRevertable { get; set; }
        double Duration { get; set; }
        ICommand RevertCursorSmoothingCommand { get;  }

        void UpdateCursorSmoothingRevertableProperties(IEnumerable<PropertyType> revertableProperties);
    }
}
