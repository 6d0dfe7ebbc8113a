using System.Threading.Tasks;
using System.Windows;

namespace CamtasiaRecorder.Screen
{
    /// <summary>
    /// Interface for instantiation of the SelectionUI control.
    /// </summary>
    public interface IRegionCustomSelector
    {
        /// <summary>
        /// Gets the rectangular region of a custom draw selection
        /// </summary>
        /// <returns>The result of the selection</returns>
        Task<RegionCustomSelectionResult> GetSelectionAsync();
    }
}
