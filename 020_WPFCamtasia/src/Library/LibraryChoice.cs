/*
 * One entry in a library drop-down, and also the outcome a library dialog returns to its caller.
 */
using WPFCommonControls.ViewModels;
using WPFCommonFiles.Library;

namespace WPFCamtasia.Library
{
    public class LibraryChoice : HeaderSeparatorItemBase
    {
        public bool Result { get; set; } = false;

        public AssetViewModel LibraryVM { get; set; }

        public string Name { get; set; }

        public bool ShouldUseCanvasSize { get; set; } // Used for Add to library
    }
}
