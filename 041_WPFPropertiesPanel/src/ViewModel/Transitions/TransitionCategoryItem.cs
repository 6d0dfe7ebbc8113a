/*
 * Plain view-model holders: a transition category with its label and an observable list of kind
 * options, each option holding a label and a selection command.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using WPFCommonFiles.Transitions.Data;

namespace WPFPropertiesPanel.ViewModel.Transitions
{
    public class TransitionCategoryItem
    {
        public TransitionCategory CategoryVal { get; set; }
        public string StringVal { get; set; }

        /// <summary>
        /// Get-only, so callers fill this one collection instead of replacing it.
        /// </summary>
        public ObservableCollection<TransitionKindItem> TransitionKindOptions { get; } = new ObservableCollection<TransitionKindItem>();
    }

    public class TransitionKindItem
    {
        public string StringVal { get; set; }
        public ICommand SetTransitionKindSelectedCommand { get; set; }
    }
}
