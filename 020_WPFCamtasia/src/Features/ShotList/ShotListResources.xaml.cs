using System.Windows;

namespace WPFCamtasia.Features.ShotList
{
    /// <summary>
    /// The guide feature's resources; the feature takes its glyph template from here by key.
    /// </summary>
    public partial class ShotListResources : ResourceDictionary
    {
    }
}
