/*
 * Detects which of three related programs are running by checking whether named mutexes exist, and
 * combines each hit into a RunningApplication flags value. No state is kept, so every
 * DetectCamtasia call probes again.
 */
using System.Threading;
using System.Windows;
using CSBA.DataTypes;
using CSBA.Localization;
using CSBA.Properties;
using NeverTranslateNS;

namespace CSBA.Helpers
{
    public class CamtasiaRunningHelper
    {
        /* All strings below have to match what is already in camtasia, so _DO_NOT_LOCALIZE_ these!*/
        private const string EDITOR_INSTANCE_GUID = "EDITOR_MUTEX_586559E5-CCB1-4A05-ADEE-E888B9E113C1";
        private const string RECORDER_INSTANCE_GUID = "RECORDER_MUTEX_586559E5-CCB1-4A05-ADEE-E888B9E113C1";
        private const string PPTADDIN_INSTANCE_GUID = "PPTADDIN_MUTEX_586559E5-CCB1-4A05-ADEE-E888B9E113C1";
        
        /// <summary>
        /// Each probe is independent, so several flags can be set at once: editor and recorder both
        /// running gives Editor | Recorder, and nothing running gives None.
        /// </summary>
        public static RunningApplication DetectCamtasia()
        {
            RunningApplication runningApplication = RunningApplication.None;

            if(IsRunning(EDITOR_INSTANCE_GUID))
            {
                runningApplication |= RunningApplication.Editor;
            }

            if(IsRunning(RECORDER_INSTANCE_GUID))       
            {
                runningApplication |= RunningApplication.Recorder;
            }

            if(IsRunning(PPTADDIN_INSTANCE_GUID))
            {
                runningApplication |= RunningApplication.PPTAddin;
            }

            return runningApplication;
        }

        /// <summary>
        /// OpenExisting throws when the named mutex cannot be found or opened, and the empty catch
        /// turns any such failure into false. The handle is closed at once because only its
        /// existence matters.
        /// </summary>
        protected static bool IsRunning(string strGUID)
        {
            bool isRunning = false;
            try
            {
                var mutex = Mutex.OpenExisting(strGUID);
                isRunning = true;
                mutex.Close();
            }
            catch{}

            return isRunning;
        }

    }
}
