/*
 * Wraps looking up a WPF focus scope and setting the focused element within it.
 */
using System.Windows;

namespace WPFCommonFiles.Wrappers;

public interface IFocusManager
{
    DependencyObject GetFocusScope(DependencyObject element);
    void SetFocusedElement(DependencyObject element, IInputElement inputElement);
}
