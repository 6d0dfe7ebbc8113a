/*
 * Import-media module that lists *.json files under the category labelled by the
 * IDS_Import_Video_Files resource and reports them as supported directly on the timeline.
 * HandleFiles leaves the path array as it was.
 */
using SharedManagedTypes.Extensibility;
using System.Collections.Generic;

namespace WPFCommonFiles.Extensibility.Lottie
{
    public class LottieModule : IImportMediaModule
    {
        public void HandleFiles(ref string[] filePaths)
        {
        }

        public Dictionary<string, string> SupportedFileTypesByCategory { get; } = new Dictionary<string, string>()
        {
            {WPFElementsRes.Properties.Resources.IDS_Import_Video_Files, NeverTranslateNS.NeverTranslateClass.NeverTranslate("*.json")}
        };

        public bool SupportedDirectlyOnTimeline => true;
    }
}
