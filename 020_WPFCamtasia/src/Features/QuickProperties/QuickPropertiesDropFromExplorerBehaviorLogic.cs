/*
 * Decides whether a drag may be dropped. Exactly one path is required, so null or two files fail.
 * The enum's default value selects the visual-media extension check, and any other category
 * selects the audio check.
 */
namespace WPFCamtasia.Features.QuickProperties
{
    using WPFCommonFiles.Helpers;

    public class QuickPropertiesDropFromExplorerBehaviorLogic
    {
        public bool CanDropFile(string[] filesToDrop, FileCategories fileCategory)
        {
            if (filesToDrop == null ||
                filesToDrop.Length != 1)
            {
                return false;
            }

            string filename = filesToDrop[0];
            if (fileCategory == default(FileCategories))
            {
                return DragHelper.IsValidVisualMediaFileExtension(filename);
            }

            return DragHelper.IsValidAudioMediaFileExtension(filename);
        }
    }
}
