/*
 * Hands out two IWindowOwnerResolver instances: a theme window resolver and a main window
 * resolver.
 */
namespace WPFCommonFiles.WindowWrappers;

public interface IWindowOwnerResolverProvider
{
    IWindowOwnerResolver GetThemeWindowOwnerResolver();
    IWindowOwnerResolver GetMainWindowResolver();
}
