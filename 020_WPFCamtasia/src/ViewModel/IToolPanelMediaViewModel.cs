/*
 * Media panel grouping three child view models, media bin, asset service categories and library,
 * whose names match MediaBinTab's three values, with Initialize and CleanUp.
 */
using WPFCamtasia.Library;
using WPFCamtasia.MediaBin;
using WPFCommonFiles.AssetService;
using WPFCommonFiles.Interfaces;

namespace WPFCamtasia.ViewModel
{
    public interface IToolPanelMediaViewModel
    {
        void Initialize();
        void CleanUp();
        IMediaBinViewModel MediaBinViewModel { get; }
        AssetServiceCategoriesViewModel AssetServiceCategoriesViewModel { get; }
        ILibraryViewModel LibraryViewModel { get; }
    }
}
