/*
 * Starts PowerPoint through COM, opens a presentation file in it and wraps the result, turning COM
 * and cast failures into the import's own exceptions so callers need no interop handling.
 */
using System;
using System.Runtime.InteropServices;
using MSApplication = Microsoft.Office.Interop.PowerPoint.Application;

namespace WPFCamtasia.ImportPowerPoint.PowerPointAbstractions
{
    public class PowerPointApplicationWrapper : IPowerPointApplication
    {
        public IPowerPointPresentation OpenPresentation(string filePath)
        {
            MSApplication powerPointApplication = null;

            try
            {
                // Creates the COM object for a fixed class id and casts it to the PowerPoint
                // application type; a COMException means it could not be created, and a failed
                // cast means the object is not that type.
                powerPointApplication = (MSApplication)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("91493441-5A91-11CF-8700-00AA0060263B")));
            }
            catch (COMException)
            {
                throw new PowerPointApplicationMissingException();
            }
            catch (InvalidCastException)
            {
                // A failed cast here or during Open means the same incompatible application.
                throw new PowerPointIncompatibleApplicationException();
            }

            Microsoft.Office.Interop.PowerPoint.Presentation powerPointPresentation = null;

            try
            {
                // The three false flags open the file read-write, without an untitled copy and
                // without a window. A COMException from Open means the file could not be read as a
                // presentation.
                powerPointPresentation = powerPointApplication?.Presentations.Open(filePath,
                        Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoFalse,
                        Microsoft.Office.Core.MsoTriState.msoFalse);
            }
            catch (COMException)
            {
                throw new PowerPointCorruptPresentationException();
            }
            catch (InvalidCastException)
            {
                throw new PowerPointIncompatibleApplicationException();
            }

            try
            {
                // A COMException while wrapping is treated like a failed open.
                return new PowerPointPresentationWrapper(powerPointPresentation);
            }
            catch (COMException)
            {
                throw new PowerPointCorruptPresentationException();
            }
        }
    }
}
