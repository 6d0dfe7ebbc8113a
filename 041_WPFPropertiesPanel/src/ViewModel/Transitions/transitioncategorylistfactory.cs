using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using WPFCommonFiles.DataTypes;
using WPFCommonViewModel.Command;

namespace WPFPropertiesPanel.ViewModel.Transitions
{
    /// <summary>
    /// Builds the category list shown in the UI from a fixed set of categories.
    /// </summary>
    public class TransitionCategoryListFactory : ITransitionCategoryListFactory
    {
        private readonly ITransitionCategoryItemFactory _transitionCategoryItemFactory;

        public TransitionCategoryListFactory(ITransitionCategoryItemFactory transitionCategoryItemFactory)
        {
            _transitionCategoryItemFactory = transitionCategoryItemFactory ?? throw new ArgumentNullException(nameof(transitionCategoryItemFactory));
        }

        /// <summary>
        /// Categories to be displayed in the UI.
        /// There is a 1 to 1 mapping Category to String.
        /// Unfortunately this list will need to be updated when adfding new Transitions.
        ///
        /// Type names and names of bound string variables within item types must not be changed
        /// since these names are used as serializable keys for the combo box values via i18n methods
        /// (unless they are marked as 'don't localize' items).
        /// </summary>
        private static readonly Dictionary<TransitionCategory, string> _categoriesToString = new Dictionary<TransitionCategory, string>
        {
                { TransitionCategory.Fades, WPFElementsRes.Properties.Resources.IDS_Transition_Cat_Fades },
                { TransitionCategory.Movement, WPFElementsRes.Properties.Resources.IDS_Transition_Cat_Movement },
                { TransitionCategory.Objects, WPFElementsRes.Properties.Resources.IDS_Transition_Cat_Objects },
                { TransitionCategory.Stylized, WPFElementsRes.Properties.Resources.IDS_Transition_Cat_Stylized },
                { TransitionCategory.Wipes, WPFElementsRes.Properties.Resources.IDS_Transition_Cat_Wipes }
        };

        public ObservableCollection<TransitionCategoryItem> GenerateTransitionCategoryOptions()
        {
            // A new collection and new items are built on every call.
            return new ObservableCollection<TransitionCategoryItem>(_categoriesToString.Select(kvp => _transitionCategoryItemFactory.CreateCategoryItem(kvp.Key, kvp.Value)));
        }
    }
}
