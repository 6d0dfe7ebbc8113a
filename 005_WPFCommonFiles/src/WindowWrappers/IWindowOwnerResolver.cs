/*
 * Returns a WPF Window through one parameterless Resolve call.
 */
using System.Windows;

namespace WPFCommonFiles.WindowWrappers;

public interface IWindowOwnerResolver
{
    Window Resolve();
}
