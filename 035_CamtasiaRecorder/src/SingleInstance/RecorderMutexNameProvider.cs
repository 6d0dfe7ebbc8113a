using EditionConstantsCS;
using WPFSharedFiles.SingleInstance;

namespace CamtasiaRecorder.SingleInstance
{
    /// <summary>
    /// Names the recorder's single-instance mutex, which is also the name of the pipe a second
    /// launch hands its arguments over: 004's recorder name, which the installer and the editor's
    /// reset look for.
    /// </summary>
    public class RecorderMutexNameProvider : IMutexNameProvider
    {
        public string GetMutexName()
        {
            return ProductSingleInstanceMutexes.WPFRECORDER_INSTANCE_MUTEX;
        }
    }
}
