/*
 * Static lookups that classify a key and modifier pair for shortcut editing. A pair can match a
 * fixed set of canvas-reserved arrow combinations, a deny list, sets of invalid keys and
 * modifiers, or a list of reserved shortcuts supplied by the caller. The matching checks compare
 * the key and the whole modifier set for exact equality.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using WPFCommonFiles.Shortcuts;

namespace WPFCamtasia.Shortcuts
{
    public static class ShortcutValidator
    {
        private static readonly IEnumerable<Tuple<Key, ModifierKeys>> _canvasReservedShortcuts;
        private static readonly List<Tuple<Key, ModifierKeys>> _denyListedShortcuts;
        private static IEnumerable<Key> _invalidKeys;
        private static IEnumerable<ModifierKeys> _invalidModfiers;

        /// <summary>
        /// Six fixed entries, each pairing one key with two modifiers that are combined into one
        /// value with bitwise OR.
        /// </summary>
        private static List<Tuple<Key, ModifierKeys>> CreateDenyList()
        {
            var denyList = new List<Tuple<Key, ModifierKeys>>();

            //ctrl + alt + up
            DenyListKey(denyList, Key.Up, ModifierKeys.Alt | ModifierKeys.Control);

            //ctrl + alt + left
            DenyListKey(denyList, Key.Left, ModifierKeys.Alt | ModifierKeys.Control);

            //ctrl + alt + down
            DenyListKey(denyList, Key.Down, ModifierKeys.Alt | ModifierKeys.Control);

            //ctrl + alt + right
            DenyListKey(denyList, Key.Right, ModifierKeys.Alt | ModifierKeys.Control);

            //ctrl + shift + 0
            DenyListKey(denyList, Key.D0, ModifierKeys.Shift | ModifierKeys.Control);

            //ctrl + shift + v
            DenyListKey(denyList, Key.V, ModifierKeys.Shift | ModifierKeys.Control);

            return denyList;
        }

        private static void DenyListKey(List<Tuple<Key, ModifierKeys>> list, Key key, ModifierKeys modifierKeys)
        {
            list.Add(new Tuple<Key, ModifierKeys>(key, modifierKeys));
        }

        /// <summary>
        /// The four arrow keys, both with no modifier and with Shift alone; other combinations such
        /// as Ctrl+Up are not in this set.
        /// </summary>
        private static IEnumerable<Tuple<Key, ModifierKeys>> CreateCanvasReservedShortcuts()
        {
            return new Tuple<Key, ModifierKeys>[]
            {
                //shift + up,down,left,right
                new Tuple<Key, ModifierKeys>(Key.Up, ModifierKeys.Shift),
                new Tuple<Key, ModifierKeys>(Key.Down, ModifierKeys.Shift),
                new Tuple<Key, ModifierKeys>(Key.Left, ModifierKeys.Shift),
                new Tuple<Key, ModifierKeys>(Key.Right, ModifierKeys.Shift),

                //arrow up,down,left,right
                new Tuple<Key, ModifierKeys>(Key.Up, ModifierKeys.None),
                new Tuple<Key, ModifierKeys>(Key.Down, ModifierKeys.None),
                new Tuple<Key, ModifierKeys>(Key.Left, ModifierKeys.None),
                new Tuple<Key, ModifierKeys>(Key.Right, ModifierKeys.None)
            };
        }

        public static bool IsCanvasReserved(Key key, ModifierKeys modifier)
        {
            // ModifierKeys is a flags value compared as a whole, so Shift+Up matches but
            // Ctrl+Shift+Up does not.
            return _canvasReservedShortcuts.Any(h => h.Item1 == key && h.Item2 == modifier);
        }

        public static bool IsDenyListed(Key key, ModifierKeys modifier)
        {
            return _denyListedShortcuts.Any(h => h.Item1 == key && h.Item2 == modifier);
        }

        public static bool IsInvalid(Key key, ModifierKeys modifier)
        {
            // The last clause rejects a modifier with no key. So (None, Control) is invalid, while
            // (None, None) is not caught by that clause.
            return _invalidKeys.Any(k => k == key) || _invalidModfiers.Any(m => m == modifier) || (key == Key.None && modifier != ModifierKeys.None);
        }

        public static bool IsShortcutReserved(Key key, ModifierKeys modifiers, IEnumerable<ShortcutDataEntry> reservedShortcuts)
        {
            // The list is enumerated on each call, and an empty list returns false.
            return reservedShortcuts.Any(s => s.Key == key && s.Modifiers == modifiers);
        }
    }
}
