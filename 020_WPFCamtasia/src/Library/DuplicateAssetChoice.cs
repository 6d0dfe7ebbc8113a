/*
 * Holds the copy option picked for a name conflict and whether it applies to all.
 */
using WPFCommonFiles;

namespace WPFCamtasia.Library
{
    public class DuplicateAssetChoice
    {
        public bool ApplyToAll { get; set; }

        public CopyOption Option { get; set; }
    }
}
