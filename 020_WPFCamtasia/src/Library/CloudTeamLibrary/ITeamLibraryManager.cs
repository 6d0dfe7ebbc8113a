using System.Collections.Generic;
using WPFElementsRes;
using WPFCamtasia.ViewModel;

namespace WPFCamtasia.Library.CloudTeamLibrary
{
    /// <summary>
    /// This interface handles adding assets to the timeline.
    /// </summary>
    public interface ITeamLibraryManager
    {
        /// <summary>
        /// Add selected assets in the Team Library tree to the timeline.
        /// </summary>
        /// <param name="teamAssets">The selected team assets.</param>
        void AddAssetsToTimeline(IEnumerable<AssetViewModel> teamAssets);
    }
}
