/*
 * Supplies TransitionCategoryComboBoxItem entries through one ProvideCategories call.
 */
using System.Collections.Generic;

namespace WPFCommonFiles.Transitions;

public interface ITransitionCategoryProvider
{
    IEnumerable<TransitionCategoryComboBoxItem> ProvideCategories();
}
