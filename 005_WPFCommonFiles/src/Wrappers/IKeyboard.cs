/*
 * Wraps WPF keyboard state: the focused element, modifier keys, a key-down test, and focusing an
 * element with a nullable result.
 */
using System.Windows;
using System.Windows.Input;

namespace WPFCommonFiles.Wrappers;

public interface IKeyboard
{
    IInputElement FocusedElement { get; }
    ModifierKeys GetModifiers { get; }
    bool IsKeyDown(Key key);
    IInputElement? Focus(IInputElement inputElement);
}
