/*
 * Versioned data that holds a settable ToolMode array.
 */
using InteropDependencies;
using WPFCommonFiles.FileAccessor;

namespace WPFCommonFiles.Tools;

public interface IToolOrderData : IVersioned
{
    ToolMode[] ToolOrder { get; set; }
}
