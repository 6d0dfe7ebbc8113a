using CamtasiaRecorder.Models;
using System.Collections.Generic;

namespace CamtasiaRecorder.Options
{
    /// <summary>
    /// Interface for saving and loading options
    /// </summary>
    public interface IOptionsRepository
    {
        /// <summary>
        /// Loads the options into the repository; no value is returned.
        /// </summary>
        void LoadOptions();
        void SaveOptions(IEnumerable<IRecorderOption> options);
    }
}
