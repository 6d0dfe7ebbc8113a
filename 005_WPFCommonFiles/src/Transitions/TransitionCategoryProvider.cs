/*
 * Supplies the fixed entries for a transition category combo box: an All entry, a separator, then
 * one entry per category, each with localized text from resources. The eight specific categories
 * follow the same order as the category table in TransitionAddOnLoader.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using WPFCommonFiles.Transitions.Data;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.Transitions
{
    [ExcludeFromCodeCoverage]
    public class TransitionCategoryProvider : ITransitionCategoryProvider
    {
        /// <summary>
        /// A new list and new items are created on each call, so callers never share instances and
        /// may change them freely.
        /// </summary>
        public IEnumerable<TransitionCategoryComboBoxItem> ProvideCategories() => new List<TransitionCategoryComboBoxItem>
        {
            new()
            {
                // All has no key in the loader's category table, so no loaded transition is ever
                // given this category.
                Category = TransitionCategory.All, 
                StringVal = Resources.IDS_Transition_Cat_All
            },
            new() {IsSeparator = true},
            new()
            {
                Category = TransitionCategory.ThreeDimensional, 
                StringVal = Resources.IDS_Transition_Cat_3D
            },
            new()
            {
                Category = TransitionCategory.Blurs, 
                StringVal = Resources.IDS_Transition_Cat_Blurs
            },
            new()
            {
                Category = TransitionCategory.Divisions, 
                StringVal = Resources.IDS_Transition_Cat_Divisions
            },
            new()
            {
                Category = TransitionCategory.Fades, 
                StringVal = Resources.IDS_Transition_Cat_Fades
            },
            new()
            {
                Category = TransitionCategory.Radial, 
                StringVal = Resources.IDS_Transition_Cat_Radial
            },
            new()
            {
                Category = TransitionCategory.Solids, 
                StringVal = Resources.IDS_Transition_Cat_Solids
            },
            new()
            {
                Category = TransitionCategory.Splits, 
                StringVal = Resources.IDS_Transition_Cat_Splits
            },
            new()
            {
                Category = TransitionCategory.Wipes, 
                StringVal = Resources.IDS_Transition_Cat_Wipes
            }
        };
    }
}
