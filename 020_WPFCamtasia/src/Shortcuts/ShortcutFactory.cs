/*
 * Builds shortcut view models from lookups. CreateShortcutsInCategories walks each entry of
 * ShortcutCategory.Categories and, for each command ID, asks the provider for its current
 * shortcut, copying the key and modifiers into a new customizable view model that carries the
 * validation callback. CreateShortcut instead reads a stored data entry from a repository. Any
 * failed lookup throws, so one unknown ID stops the whole build.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using NeverTranslateNS;
using WPFCommonFiles.Shortcuts;
using WPFSharedFiles.Extensions;
using WPFSharedFiles.Shortcuts;

namespace WPFCamtasia.Shortcuts
{
    public static class ShortcutFactory
    {
        public static ShortcutViewModel CreateShortcut(ShortcutCommandID ShortcutCommandID, IShortcutRepository shortcutRepository)
        {
            ShortcutDataEntry shortcutDataEntry = shortcutRepository.GetShortcutDataEntryByID(ShortcutCommandID);
            // A null entry means the repository has no data for this ID; throwing prevents a view
            // model with no key.
            if (shortcutDataEntry is null)
            {
                throw new InvalidOperationException(NeverTranslateClass.NeverTranslate($"Shortcut lookup failed for {ShortcutCommandID}"));
            }
            return new ShortcutViewModel(shortcutDataEntry.Key, shortcutDataEntry.Modifiers) { ID = ShortcutCommandID };
        }

        private static CustomizableShortcutViewModel CreateCustomizableShortcut(ShortcutCommandID ShortcutCommandID, IShortcutProvider shortcutProvider, ValidationCallback callback)
        {
            IShortcut shortcut = shortcutProvider.GetShortcutViewModelByID(ShortcutCommandID);
            if (shortcut is null)
            {
                throw new InvalidOperationException(NeverTranslateClass.NeverTranslate($"Shortcut lookup failed for {ShortcutCommandID}"));
            }
            // A new object is built from the key and modifiers, so the instance the provider
            // returned is not the one handed out for editing.
            return new CustomizableShortcutViewModel(shortcut.Key, shortcut.Modifiers) { ID = ShortcutCommandID, ValidationCallback = callback };
        }
        
        public static IEnumerable<ShortcutCategoryViewModel> CreateShortcutsInCategories(IShortcutProvider shortcutProvider, ValidationCallback callback)
        {
            List<ShortcutCategoryViewModel> viewModels = new List<ShortcutCategoryViewModel>();
            // One category view model is produced per table entry, even when that entry lists no
            // command IDs.
            foreach (KeyValuePair<ShortcutCategoryID, IEnumerable<ShortcutCommandID>> category in ShortcutCategory.Categories)
            {
                ShortcutCategoryViewModel categoryViewModel = new ShortcutCategoryViewModel() { CategoryID = category.Key };
                categoryViewModel.Shortcuts.AddRange(CreateShortcuts(category.Value, shortcutProvider, callback));
                viewModels.Add(categoryViewModel);
            }
            return viewModels;
        }
        
        /// <summary>
        /// The returned collection is only a source; its items are copied into the category's own
        /// get-only collection.
        /// </summary>
        private static ObservableCollection<IShortcut> CreateShortcuts(IEnumerable<ShortcutCommandID> ShortcutCommandIDs, IShortcutProvider shortcutProvider, ValidationCallback callback)
        {
            ObservableCollection<IShortcut> viewModels = new ObservableCollection<IShortcut>();

            foreach (ShortcutCommandID shortcutCommandID in ShortcutCommandIDs)
            {
                viewModels.Add(CreateCustomizableShortcut(shortcutCommandID, shortcutProvider, callback));
            }
            return viewModels;
        }
    }
}
