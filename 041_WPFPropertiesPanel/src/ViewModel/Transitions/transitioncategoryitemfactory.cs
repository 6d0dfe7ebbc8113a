/*
 * Builds a transition category entry and fills it with one item for each TransitionKind in that
 * category. CreateCategoryItem sets the category and its string, then calls
 * GetTransitionKindOptions. That method walks every TransitionKind value, skips None and keeps
 * only the kinds whose helper-mapped category matches. For each kept kind it asks the kind factory
 * for an item whose action calls the constructor's selection-state delegate with that kind.
 */
using System;
using System.Collections.ObjectModel;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Helpers;
using WPFCommonViewModel.Command;

namespace WPFPropertiesPanel.ViewModel.Transitions
{
    public class TransitionCategoryItemFactory : ITransitionCategoryItemFactory
    {
        private readonly SetTransitionSelectionStateFunction _selectionStateSetterFunc;
        private readonly ITransitionKindFactory _transitionKindFactory;

        /// <summary>
        /// Constructor for factory object used to build <see cref="TransitionCategoryItem"/> instances.
        /// </summary>
        /// <param name="selectionStateSetterFunc">Function reference used by children <see cref="TransitionKindItem"/> instances to set the select state through <see cref="PropertiesPanelViewModel.SetTransitionSelectionState(TransitionKind)"/> method.</param>
        public TransitionCategoryItemFactory(SetTransitionSelectionStateFunction selectionStateSetterFunc, ITransitionKindFactory transitionKindFactory)
        {
            _transitionKindFactory = transitionKindFactory ?? throw new ArgumentNullException(nameof(transitionKindFactory));
            _selectionStateSetterFunc = selectionStateSetterFunc ?? throw new ArgumentNullException(nameof(selectionStateSetterFunc));
        }

        /// <summary>
        /// Creates a <see cref="TransitionCategoryItem"/> given the <see cref="TransitionCategory"/> and string.
        /// </summary>
        public TransitionCategoryItem CreateCategoryItem(TransitionCategory category, string stringValue)
        {
            TransitionCategoryItem categoryItem = new TransitionCategoryItem()
            {
                CategoryVal = category,
                StringVal = stringValue,
            };
            // Items are added to the collection the new item already exposes; the returned
            // collection is only iterated, not stored.
            foreach (TransitionKindItem kindItem in GetTransitionKindOptions(category))
            {
                categoryItem.TransitionKindOptions.Add(kindItem);
            }
            return categoryItem;
        }

        private ObservableCollection<TransitionKindItem> GetTransitionKindOptions(TransitionCategory transitonCategory)
        {
            ObservableCollection<TransitionKindItem> transitionKindOptions = new ObservableCollection<TransitionKindItem>();
            // The items follow Enum.GetValues order, which sorts values by their underlying
            // numeric value.
            foreach (TransitionKind transitionKind in Enum.GetValues(typeof(TransitionKind)))
            {
                if (transitionKind != TransitionKind.None &&
                    TransitionTypeHelper.TransitionCategoryFromKind(transitionKind) == transitonCategory)
                {
                    // The foreach variable is fresh on each iteration in C#, so each item's action
                    // passes its own kind, not the last one.
                    transitionKindOptions.Add(_transitionKindFactory.Create(transitionKind, () => _selectionStateSetterFunc(transitionKind)));
                }
            }

            return transitionKindOptions;
        }
    }
}
