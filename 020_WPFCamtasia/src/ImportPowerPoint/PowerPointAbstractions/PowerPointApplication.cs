/*
 * Starts one PowerPoint Application through Office interop in the constructor and reuses it to
 * open each file as a PowerPointPresentation.
 */
using Microsoft.Office.Core;
using PP = Microsoft.Office.Interop.PowerPoint;

namespace WPFCamtasia.ImportPowerPoint.PowerPointAbstractions
{
    public class PowerPointApplication : IPowerPointApplication
    {
        private readonly PP.Application powerpoint;

        public PowerPointApplication()
        {
            powerpoint = new PP.Application();
        }

        public IPowerPointPresentation OpenPresentation(string filePath)
        {
            // The first flag opens the file read-only, and the second keeps the file's own name
            // rather than opening it untitled.
            return new PowerPointPresentation(powerpoint.Presentations.Open(filePath, 
                MsoTriState.msoTrue, 
                MsoTriState.msoFalse, //WithWindow - setting to false allows file to be open when Camtasia is.
                MsoTriState.msoFalse));
        }
    }
}
