/*
 * Places an effect control relative to the first separator entry in a tool-panel collection: items
 * meant to go above the separator are inserted just before it, and all others are appended.
 */
using System.Collections.ObjectModel;
using System.Linq;
using WPFCamtasia.ViewModel;

namespace WPFCamtasia.Helpers
{
    public static class ToolPanelEffectsOrderHelper
    {
        public static void OrderBySeparator(
            ObservableCollection<ToolPanelEffectControlViewModel> effectsCollection,
            ToolPanelEffectControlViewModel effectControl,
            bool isAboveSeparator)
        {
            var separator = effectsCollection.FirstOrDefault(item => item.IsSeparator);

            var index = (separator != null) ? effectsCollection.IndexOf(separator) : -1;

            // With no separator, index is -1 and the item is appended even when isAboveSeparator
            // is true. Example: inserting X above the separator in [A, sep, B] gives [A, X, sep,
            // B].
            if (isAboveSeparator && (index > -1))
                effectsCollection.Insert(index, effectControl);
            else
                effectsCollection.Add(effectControl);
        }
    }
}
