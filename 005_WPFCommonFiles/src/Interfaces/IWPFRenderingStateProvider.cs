/*
 * Declares one setter that hands the WPF rendering state to an implementer.
 */
using WPFRenderingState = InteropDependencies.Render.WPFRenderingState;

namespace WPFCommonFiles.Interfaces
{
    public interface IWPFRenderingStateProvider
    {
        void SetWPFRenderingState(WPFRenderingState wpfRenderingState);
    }
}
