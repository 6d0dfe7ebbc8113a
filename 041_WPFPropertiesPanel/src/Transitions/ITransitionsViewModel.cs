using System.Collections.ObjectModel;
using System.Windows.Input;
using WPFPropertiesPanel.DynamicProperties;

namespace WPFPropertiesPanel.Transitions
{
    /// <summary>
    /// Contract for the transitions panel: trimmed-content and reversed toggles, a bypass flag with
    /// its command, an observable collection of attribute view models, and an UpdateUI refresh.
    /// </summary>
    public interface ITransitionsViewModel 
    {
        bool ShowUseTrimmedContentCheckBox { get; set; }
        /// <summary>
        /// Nullable like IsReversed, so each can hold an unset state besides true and false.
        /// </summary>
        bool? UseTrimmedContent { get; set; }
        bool? IsReversed { get; set; }
        ICommand SetBypassAttributeValuesCommand { get; }
        bool IsBypassed { get; set; }
        ObservableCollection<DynamicPropertyViewModel> Attributes { get; }

        void UpdateUI();
    }
}
