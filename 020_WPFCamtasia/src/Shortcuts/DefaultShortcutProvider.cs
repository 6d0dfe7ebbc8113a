/*
 * Builds a lookup of default shortcuts, keyed by command ID, from the key bindings stored in the
 * application resources. The constructor fills the dictionary once, so the shared Instance
 * reflects the resources present when the type is first used. GetDefaultShortcutDataEntryByID
 * returns null for an ID that has no default.
 */
using NeverTranslateNS;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using WPFCamtasia.UI;
using WPFCommonFiles.Shortcuts;

namespace WPFCamtasia.Shortcuts
{
    public class DefaultShortcutProvider : IDefaultShortcutProvider
    {
        private readonly Dictionary<ShortcutCommandID, ShortcutDataEntry> _defaultShortcutDictionary;

        public ShortcutDataEntry GetDefaultShortcutDataEntryByID(ShortcutCommandID id)
        {
            return _defaultShortcutDictionary.ContainsKey(id) ? _defaultShortcutDictionary[id] : null;
        }

        public static IDefaultShortcutProvider Instance { get; } = new DefaultShortcutProvider();

        public DefaultShortcutProvider()
        {
            _defaultShortcutDictionary = GetDefaultShortcuts();
        }

        public InputBindingCollection GetDefaultInputBindings()
        {
            // Needs Application.Current to be set; returns null when the resource is missing or is
            // not an InputBindingCollection.
            return Application.Current.Resources[NeverTranslateClass.NeverTranslate("ShortcutInputBindings")] as InputBindingCollection;
        }

        public Dictionary<ShortcutCommandID, ShortcutDataEntry> GetDefaultShortcuts()
        {
            var defaultShortcuts = new Dictionary<ShortcutCommandID, ShortcutDataEntry>();

            foreach (var item in GetDefaultInputBindings())
            {
                var camtasiaKeyBinding = item as CamtasiaKeyBinding;

                // Assigning through the indexer means a later binding with the same ID replaces an
                // earlier one instead of throwing.
                defaultShortcuts[camtasiaKeyBinding.ID] = new ShortcutDataEntry()
                {
                    ID = camtasiaKeyBinding.ID,
                    Key = camtasiaKeyBinding.Key,
                    Modifiers = camtasiaKeyBinding.Modifiers
                };
            }
            return defaultShortcuts;
        }
    }
}
