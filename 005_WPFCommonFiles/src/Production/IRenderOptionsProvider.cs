/*
 * Returns the current render options and a VST library object.
 */
using ObsaDex.Luma;

namespace WPFCommonFiles.Production
{
    public interface IRenderOptionsProvider
    {
        RenderOptions CurrentRenderOptions();
        SimpleVSTLibrary GetSimpleVSTLibrary();
    }
}
