/*
 * Opens a presentation file through PowerPoint COM automation and wraps it. Creating the
 * application object and opening the file are guarded separately, so each COM failure surfaces as
 * its own exception: application missing, incompatible application, or corrupt presentation.
 */
using System;
using System.Runtime.InteropServices;
using WPFCommonFiles.Exceptions;

namespace WPFCamtasia.Features.ImportPowerPoint.PowerPointAbstractions
{
    public class PowerPointApplicationWrapper : IPowerPointApplication
    {
        public IPowerPointPresentation OpenPresentation(string filePath)
        {
            Microsoft.Office.Interop.PowerPoint.Application pptApplication = null;

            try
            {
                // The COM class is created from its CLSID. A COMException means the object could
                // not be created. An InvalidCastException means the object was created but does
                // not implement the interop Application interface.
                pptApplication = (Microsoft.Office.Interop.PowerPoint.Application) Activator.CreateInstance(
                    Marshal.GetTypeFromCLSID(new Guid("91493441-5A91-11CF-8700-00AA0060263B"))
                );
            }
            catch (COMException)
            {
                throw new PowerPointApplicationMissingException();
            }
            catch (InvalidCastException)
            {
                throw new PowerPointIncompatibleApplicationException();
            }

            try
            {
                // The three msoFalse arguments are Open's ReadOnly, Untitled and WithWindow
                // parameters. The file is therefore opened writable, keeps its own title, and
                // shows no window.
                return new PowerPointPresentationWrapper(pptApplication?.Presentations.Open(filePath,
                    Microsoft.Office.Core.MsoTriState.msoFalse,
                    Microsoft.Office.Core.MsoTriState.msoFalse,
                    Microsoft.Office.Core.MsoTriState.msoFalse
                ));
            }
            catch (COMException)
            {
                throw new PowerPointCorruptPresentationException();
            }
        }
    }
}
