/*
 * Decides whether an Explorer drag can be dropped. It accepts exactly one path whose extension is
 * not excluded and which DragHelper's check for the requested file category allows.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NeverTranslateNS;
using SharedManagedTypes.SupportedFileExtensions;
using WPFCommonFiles.Helpers;

namespace WPFCommonFiles.AttachedBehaviors
{
    public class FileSelectorControlDropFromExplorerBehaviorLogic
    {
        public bool CanDropFile(IEnumerable<string> filesToDrop, SupportedFileCategories fileCategory,
            IEnumerable<string> invalidExtensions)
        {
            // Null, empty and multi-file drags are all rejected.
            if (filesToDrop == null || filesToDrop.Count() != 1)
            {
                return false;
            }

            // Despite its name, this holds the full path, and that full path is what the
            // DragHelper checks receive.
            var extension = filesToDrop.First();
            // For C:\a\Clip.MP4 the lookup key becomes "*.mp4". The match is exact, so excluded
            // entries must be written in that lowercase "*.ext" form.
            if (invalidExtensions.Contains(NeverTranslateClass.NeverTranslate("*" + Path.GetExtension(extension)).ToLower()))
            {
                return false;
            }

            switch (fileCategory)
            {
                case SupportedFileCategories.VisualMedia:
                    return DragHelper.IsValidMediaFileExtension(extension);
                case SupportedFileCategories.StaticVisualMedia:
                    return DragHelper.IsValidVisualMediaFileExtension(extension);
                case SupportedFileCategories.StaticImage:
                    return DragHelper.IsValidImageFileExtension(extension);
                case SupportedFileCategories.Video:
                    return DragHelper.IsValidVideoFileExtension(extension);
                case SupportedFileCategories.Audio:
                    return DragHelper.IsValidAudioMediaFileExtension(extension);
                default:
                    return false;
            }
        }
    }
}
