/*
 * Pairs a transition category and its display text with the transition kinds listed under it; the
 * kinds collection is never replaced.
 */
using System.Collections.ObjectModel;

using WPFCommonFiles.Transitions.Data;

namespace WPFPropertiesPanel.Transitions
{
    public class TransitionCategoryItem
    {
        public TransitionCategory CategoryVal { get; set; }
        public string StringVal { get; set; }
        public ObservableCollection<TransitionKindItem> TransitionKindOptions { get; } = new();
    }
}
