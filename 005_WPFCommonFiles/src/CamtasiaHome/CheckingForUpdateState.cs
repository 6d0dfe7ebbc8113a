/*
 * Exposes fixed status text for the update-checking state.
 */
using NeverTranslateNS;

namespace WPFCommonFiles.CamtasiaHome
{
    public class CheckingForUpdateState
    {
        public string Text => NeverTranslateClass.NeverTranslate("Checking for updates...");
    }
}
