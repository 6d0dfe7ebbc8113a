/*
 * Immutable pair of a key and its modifiers with value equality, so two instances holding the same
 * Key and Modifiers match through Equals, == and hash-based collections.
 */
using System;
using System.Windows.Input;

namespace WPFSharedFiles.Shortcuts
{
    public class ShortcutCombination : IEquatable<ShortcutCombination>
    {
        /// <summary>
        /// Shared value of Key.None with no modifiers, which ShortcutHelper returns for empty or
        /// unparsable input.
        /// </summary>
        public static readonly ShortcutCombination EmptyShortcut = new ShortcutCombination(Key.None, ModifierKeys.None);

        public Key Key { get; }

        public ModifierKeys Modifiers { get; }

        public ShortcutCombination(Key key, ModifierKeys modifiers)
        {
            Key = key;
            Modifiers = modifiers;
        }

        public bool Equals(ShortcutCombination? other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // The runtime types must match exactly, so a subclass instance never equals a base
            // instance with the same keys.
            if (GetType() != other.GetType())
            {
                return false;
            }

            return Key == other.Key && Modifiers == other.Modifiers;
        }

        public override bool Equals(object? obj)
        {
            return Equals(obj as ShortcutCombination);
        }

        /// <summary>
        /// Two nulls are equal; a null and a non-null value are not.
        /// </summary>
        public static bool operator ==(ShortcutCombination? lhs, ShortcutCombination? rhs)
        {
            if (lhs is null)
            {
                return rhs is null;
            }

            return lhs.Equals(rhs);
        }

        public static bool operator !=(ShortcutCombination? lhs, ShortcutCombination? rhs)
        {
            return !(lhs == rhs);
        }

        public override int GetHashCode()
        {
            // XOR of both parts gives equal pairs equal hashes; a clash between different pairs
            // only costs an extra Equals call.
            return Key.GetHashCode() ^ Modifiers.GetHashCode();
        }
    }
}
