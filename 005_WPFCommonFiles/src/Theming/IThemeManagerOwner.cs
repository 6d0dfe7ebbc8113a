/*
 * Extends IWindowOwner with a read-only IsOpen flag that implementers report.
 */
namespace Theming;

using WPFCommonFiles.WindowWrappers;

public interface IThemeManagerOwner : IWindowOwner
{
    bool IsOpen { get; }
}
