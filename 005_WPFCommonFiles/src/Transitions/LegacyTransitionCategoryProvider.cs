/*
 * Supplies a fixed list of transition categories for a combo box: All first, then a separator,
 * then Fades, Movement, Objects, Stylized and Wipes, each labeled from localized resources.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.Transitions
{
   [ExcludeFromCodeCoverage]
// Provides standard categories for displaying transitions.
   public class LegacyTransitionCategoryProvider : ITransitionCategoryProvider
   {
      public IEnumerable<TransitionCategoryComboBoxItem> ProvideCategories()
      {
         // A new list is built on every call, so a caller may change it without affecting later
         // calls. The separator item sets only IsSeparator, leaving Category and StringVal at
         // their defaults, so consumers should check IsSeparator before reading them.
         return new List<TransitionCategoryComboBoxItem>
         {
            new TransitionCategoryComboBoxItem{Category = Data.TransitionCategory.All, StringVal = Resources.IDS_Transition_Cat_All},
            new TransitionCategoryComboBoxItem{IsSeparator = true},
            new TransitionCategoryComboBoxItem{Category = Data.TransitionCategory.Fades, StringVal = Resources.IDS_Transition_Cat_Fades},
            new TransitionCategoryComboBoxItem{Category = Data.TransitionCategory.Movement, StringVal = Resources.IDS_Transition_Cat_Movement},
            new TransitionCategoryComboBoxItem{Category = Data.TransitionCategory.Objects, StringVal = Resources.IDS_Transition_Cat_Objects},
            new TransitionCategoryComboBoxItem{Category = Data.TransitionCategory.Stylized, StringVal = Resources.IDS_Transition_Cat_Stylized},
            new TransitionCategoryComboBoxItem{Category = Data.TransitionCategory.Wipes, StringVal = Resources.IDS_Transition_Cat_Wipes}
         };
      }
   }
}
