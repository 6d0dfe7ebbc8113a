using WPFCommonFiles.DataTypes;

namespace WPFCommonFiles.Interfaces
{
    public interface IWPFRenderingStateProvider
    {
        /// <summary>
        /// Passes the WPF rendering state on to the implementation.
        /// </summary>
        void SetWPFRenderingState(WPFRenderingState wpfRenderingState);
    }
}
