/*
 * Holds a WPF Window, with calls to create, show, and dismiss it with a dialog result.
 */
using System.Windows;

namespace WPFCommonFiles.WindowWrappers;

public interface IWindowOwner
{
    Window Window { get; }

    Window CreateWindow();
    void ShowWindow();
    void DismissWindow(bool dialogResult);
}
