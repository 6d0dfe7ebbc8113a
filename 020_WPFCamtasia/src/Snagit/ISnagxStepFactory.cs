/*
 * Produces the list of steps shown for a given source file path.
 */
using System.Collections.Generic;

namespace WPFCamtasia.Snagit
{
    public interface ISnagxStepFactory
    {
        IEnumerable<SnagxStepViewModel> GetSnagxSteps(string sourceFilePath);
    }
}
