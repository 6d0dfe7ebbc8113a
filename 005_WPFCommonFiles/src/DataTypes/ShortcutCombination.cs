/*
 * An immutable key-plus-modifiers pair with value equality, so two instances for the same chord
 * compare equal and hash alike, for example as dictionary keys.
 */
using System.Windows.Input;

namespace WPFCommonFiles.DataTypes
{
	public class ShortcutCombination
	{
		public Key Key { get; private set; }
		public ModifierKeys Modifiers { get; private set; }

		public ShortcutCombination(Key key, ModifierKeys modifiers)
		{
			Key = key;
			Modifiers = modifiers;
		}

		public override bool Equals(object obj)
		{
			var other = obj as ShortcutCombination;
			return other != null && Key == other.Key && Modifiers == other.Modifiers;
		}

		public override int GetHashCode()
		{
			return Key.GetHashCode() ^ Modifiers.GetHashCode();
		}
	}
}
