using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Input;

namespace WPFCommonFiles.Wrappers
{
    /// <summary>
    /// Exclude because this legacy code is not going to be touched at this time.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class KeyboardWrapper : IKeyboard
    {
        /// <summary>
        /// Reads keyboard state live on each access, so callers get the current element, not a
        /// snapshot.
        /// </summary>
        public IInputElement FocusedElement => Keyboard.FocusedElement;

        public bool IsKeyDown(Key key)
        {
            return Keyboard.IsKeyDown(key);
        }

        public IInputElement Focus(IInputElement inputElement)
        {
            return Keyboard.Focus(inputElement);
        }

        /// <summary>
        /// Modifiers are read when the property is accessed; holding the value does not track later
        /// key changes.
        /// </summary>
        public ModifierKeys GetModifiers => Keyboard.Modifiers;
    }
}
