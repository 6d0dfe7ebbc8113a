// Stand-in for the PowerPoint interop: the presentations of the application.
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    /// <summary>
    /// Opens presentations. The stand-in reads a .pptx file; the flags change nothing, since it
    /// never writes the file and shows no window.
    /// </summary>
    public class Presentations
    {
        private const int E_FAIL = unchecked((int)0x80004005);

        /// <summary>
        /// Reads the presentation; a file that is missing or is no .pptx package fails with a
        /// COMException, as PowerPoint reports it.
        /// </summary>
        public Presentation Open(string FileName, MsoTriState ReadOnly, MsoTriState Untitled, MsoTriState WithWindow)
        {
            try
            {
                return new Presentation(FileName);
            }
            catch (IOException e)
            {
                throw new COMException(e.Message, E_FAIL);
            }
            catch (InvalidDataException e)
            {
                throw new COMException(e.Message, E_FAIL);
            }
        }
    }
}
