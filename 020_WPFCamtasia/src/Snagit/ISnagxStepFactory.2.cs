/*
 * Builds a sequence of step view models from a source file path.
 */
using System.Collections.Generic;

namespace WPFCamtasia.Snagit
{
    public interface ISnagxStepFactory
    {
        IEnumerable<SnagxStepViewModel> GetSnagxSteps(string sourceFilePath);
    }
}
