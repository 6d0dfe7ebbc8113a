/*
 * Supplies the About dialog's free-license texts: a header formatted from a resource with a
 * product name and edition word, and the body text.
 */
using WPFSharedFiles.Dialogs;
using NeverTranslateNS;

namespace WPFCamtasia.AboutCamtasia
{
    public class AboutCamtasiaDlgStringProvider : IAboutCamtasiaDlgStringProvider
    {
        public string Header => string.Format(WPFElementsRes.Properties.Resources.IDS_About_CamtasiaEditor_Free_Header, "Camtasia Editor", "Free");
        public string BodyText => WPFElementsRes.Properties.Resources.IDS_About_CamtasiaEditor_Free_BodyText;
    }
}
