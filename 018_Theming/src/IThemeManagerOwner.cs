/*
 * A window owner that also reports whether the theme manager is open.
 */
using WPFCommonFiles.WindowWrappers;

namespace Theming
{
    public interface IThemeManagerOwner : IWindowOwner
    {
        bool IsOpen { get; }
    }
}
