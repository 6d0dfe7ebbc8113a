using CamtasiaRecorder.ViewModels;
using System.Collections.Generic;

namespace CamtasiaRecorder.Options
{
    /// <summary>
    /// Interface to create the options dialog tab view models 
    /// </summary>
    public interface IOptionsViewModelFactory
    {
        /// <summary>
        /// Builds the options tab view models from the options and the camera id.
        /// </summary>
        IEnumerable<OptionsDialogTabViewModel> CreateTabViewModels(RecorderOptions options, string cameraId);
    }
}
