/*
 * Exposes the editor configuration as a single read-only IEditorConfig.
 */
using WPFCommonFiles.DataTypes;

namespace WPFCommonFiles.Interfaces
{
    public interface IManagedConfigProvider
    {
        IEditorConfig Config { get; }
    }
}
