/*
 * Creates assets from media file names and clears selection except for one given item.
 */
using System.Collections.Generic;
using WPFCommonFiles.ViewModel;
using WPFCommonFiles.WarningDialog;

namespace WPFCamtasia.Library
{
    public interface ILibraryViewModel
    {
        void CreateAssetFromFiles(List<string> mediaFilenames);

        void ClearSelectedItems(ISelectableViewModel itemToSkip);
    }
}
