/*
 * Merges incoming shortcut entries into a dictionary of current shortcuts and returns the result.
 * Incoming entries are sanitized first. Unknown or reserved command IDs are dropped, reserved,
 * invalid or repeated key combinations are cleared to None, and one entry per ID is kept. The
 * survivors then take their combinations away from any current entry that uses them, and are
 * written onto their own commands. Every step edits entry objects built inside the merge, not the
 * caller's.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using WPFCommonFiles.Shortcuts;
using SharedManagedTypes.Logging;

namespace WPFCamtasia.Shortcuts
{
    public class ShortcutMerger : IShortcutMerger
    {
        private readonly IErrorLogger _errorLogger;

        public ShortcutMerger(IErrorLogger errorLogger)
        {
            _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
        }

        /// <summary>
        /// The result has an entry for every key in current and no others; only Key and Modifiers
        /// change. A null input returns the rebuilt current unchanged.
        /// </summary>
        public Dictionary<ShortcutCommandID, ShortcutDataEntry> ReconcileCurrentAndInputShortcuts(
            Dictionary<ShortcutCommandID, ShortcutDataEntry> current,
            IEnumerable<ShortcutDataEntry> input,
            IEnumerable<ShortcutDataEntry> reserved)
        {
            Dictionary<ShortcutCommandID, ShortcutDataEntry> returnRoot = current.ToDictionary(
                entry => entry.Key,
                entry => new ShortcutDataEntry(entry.Value));
            if (input == null) return returnRoot;

            // Select is lazy, so the ToList in RemoveProhibitedShortcuts is what fixes one set of
            // built entries. Without it the later in-place edits would be lost on re-enumeration.
            IEnumerable<ShortcutDataEntry> sanitizedInput = SanitizeInput(
                input.Select(entry => new ShortcutDataEntry(entry)), 
                returnRoot, reserved);
            return AugmentCurrentWithInputShortcuts(sanitizedInput, returnRoot);
        }

        private IEnumerable<ShortcutDataEntry> SanitizeInput(IEnumerable<ShortcutDataEntry> input,
            Dictionary<ShortcutCommandID, ShortcutDataEntry> current, IEnumerable<ShortcutDataEntry> reserved)
        {
            input = RemoveProhibitedShortcuts(input, current, reserved);
            input = UnsetInvalidShortcuts(input, reserved);
            input = RemoveDuplicateShortcutsByID(input);
            return input;
        }

        private IEnumerable<ShortcutDataEntry> RemoveProhibitedShortcuts(IEnumerable<ShortcutDataEntry> input,
            Dictionary<ShortcutCommandID, ShortcutDataEntry> current, IEnumerable<ShortcutDataEntry> reserved)
        {
            List<ShortcutDataEntry> inputList = input.ToList();
            // Dropping IDs absent from current guarantees that the indexer in
            // OverwriteCurrentShortcutsWithInputShortcuts finds every remaining ID.
            inputList.RemoveAll(shortcut =>
            {
                if (!current.ContainsKey(shortcut.ID))
                {
                    _errorLogger.LogError($"Unrecognized identifier '{shortcut.ID}'. Skipping shortcut.");
                    return true;
                }
                const string reservedShortcutsNotRemovedMessage = "Reserved identifier '{0}'. Skipping shortcut.";
                if (reserved.Any(reservedShortcut => shortcut.ID == reservedShortcut.ID))
                {
                    _errorLogger.LogError(
                        string.Format(reservedShortcutsNotRemovedMessage, shortcut.ID));
                    return true;
                }
                return false;
            });
            return inputList;
        }

        private IEnumerable<ShortcutDataEntry> UnsetInvalidShortcuts(
            IEnumerable<ShortcutDataEntry> input, IEnumerable<ShortcutDataEntry> reserved)
        {
            foreach (ShortcutDataEntry shortcut in input)
            {
                if (ShortcutValidator.IsShortcutReserved(shortcut.Key, shortcut.Modifiers, reserved) ||
                    ShortcutValidator.IsInvalid(shortcut.Key, shortcut.Modifiers) ||
                    ShortcutValidator.IsDenyListed(shortcut.Key, shortcut.Modifiers) ||
                    ShortcutValidator.IsCanvasReserved(shortcut.Key, shortcut.Modifiers))
                {
                    shortcut.Key = Key.None;
                    shortcut.Modifiers = ModifierKeys.None;
                    continue;
                }

                // The first entry holding a combination keeps it and every later one is cleared.
                // For example, A then B both on a Ctrl+S that passes the checks leaves A on Ctrl+S
                // and B on None.
                foreach (ShortcutDataEntry h in input.Where(h => h != shortcut && h.Key == shortcut.Key &&
                                                                    h.Modifiers == shortcut.Modifiers))
                {
                    h.Key = Key.None;
                    h.Modifiers = ModifierKeys.None;
                }
            }

            return input;
        }

        private IEnumerable<ShortcutDataEntry> RemoveDuplicateShortcutsByID(IEnumerable<ShortcutDataEntry> input)
        {
            // False sorts before true and OrderBy is stable, so within each ID a bound entry comes
            // before cleared ones. GroupBy keeps first-occurrence order, so for example X:None
            // then X:Ctrl+K keeps Ctrl+K.
            return input.OrderBy(h => h.Key == Key.None && h.Modifiers == ModifierKeys.None)
                .GroupBy(h => h.ID).Select(h => h.First()).ToList();
        }

        private Dictionary<ShortcutCommandID, ShortcutDataEntry> AugmentCurrentWithInputShortcuts(
            IEnumerable<ShortcutDataEntry> input, Dictionary<ShortcutCommandID, ShortcutDataEntry> current)
        {
            // Clearing must come first. Reversed, the conflict pass would clear the combinations
            // just written, since each input combination matches itself in current.
            current = UnsetConflictingShortcuts(current, input);
            current = OverwriteCurrentShortcutsWithInputShortcuts(current, input);
            return current;
        }

        private Dictionary<ShortcutCommandID, ShortcutDataEntry> UnsetConflictingShortcuts(
            Dictionary<ShortcutCommandID, ShortcutDataEntry> current, IEnumerable<ShortcutDataEntry> input)
        {
            foreach (ShortcutDataEntry currentShortcut in current.Values)
            {
                if (input.Any(inputShortcut => inputShortcut.Key == currentShortcut.Key &&
                                               inputShortcut.Modifiers == currentShortcut.Modifiers))
                {
                    current[currentShortcut.ID].Key = Key.None;
                    current[currentShortcut.ID].Modifiers = ModifierKeys.None;
                }
            }

            return current;
        }

        private Dictionary<ShortcutCommandID, ShortcutDataEntry> OverwriteCurrentShortcutsWithInputShortcuts(
            Dictionary<ShortcutCommandID, ShortcutDataEntry> current, IEnumerable<ShortcutDataEntry> input)
        {
            // Entries cleared to None are written too, so an invalid or duplicate incoming binding
            // leaves that command unbound rather than keeping its current one.
            foreach (ShortcutDataEntry inputShortcut in input)
            {
                current[inputShortcut.ID].Key = inputShortcut.Key;
                current[inputShortcut.ID].Modifiers = inputShortcut.Modifiers;
            }

            return current;
        }
    }
}
