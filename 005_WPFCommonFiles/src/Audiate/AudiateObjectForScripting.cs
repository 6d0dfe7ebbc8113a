using System;
using System.Runtime.InteropServices;

namespace WPFCommonFiles.Audiate
{
    /// <summary>
    /// Exposed to COM so script in the hosted download page can ask its dialog to close. The
    /// method's name follows the listener's, as no file names the page's call.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class AudiateObjectForScripting
    {
        private readonly IAudiateWebListener _audiateWebListener;

        public AudiateObjectForScripting(IAudiateWebListener audiateWebListener)
        {
            _audiateWebListener = audiateWebListener ?? throw new ArgumentNullException(nameof(audiateWebListener));
        }

        public void AudiateWebBrowserClose()
        {
            _audiateWebListener.AudiateWebBrowserClose();
        }
    }
}
