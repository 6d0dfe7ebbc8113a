/*
 * Exposes a read-only IsBypassed flag, an UpdateIsBypassed refresh, and a command that sets bypass
 * attribute values.
 */
using System.Windows.Input;

namespace WPFPropertiesPanel.Effects
{
    public interface IBypassableEffectViewModel
    {
        ICommand SetBypassAttributeValuesCommand { get; }

        bool IsBypassed { get; }

        void UpdateIsBypassed();
    }
}
