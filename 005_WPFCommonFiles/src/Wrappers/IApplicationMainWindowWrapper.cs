/*
 * Wraps the main WPF Window behind an interface for visibility, activation, minimize state, focus
 * and close.
 */
using System.Windows;

namespace WPFCommonFiles.Wrappers
{
    public interface IApplicationMainWindowWrapper
    {
        bool IsVisible { get; }
        Window Window { get; }

        bool Activate();
        void Unminimize();
        void Minimize();
        void Focus();
        void Close();
    }
}
