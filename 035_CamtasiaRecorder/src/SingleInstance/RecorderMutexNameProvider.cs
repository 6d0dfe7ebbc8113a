using System.Globalization;
using NeverTranslateNS;
using WPFSharedFiles.SingleInstance;

namespace CamtasiaRecorder.SingleInstance
{
    /// <summary>
    /// Names the recorder's single-instance mutex, which is also the name of the pipe a second
    /// launch hands its arguments over; the major version is part of it, so another major version
    /// runs alongside.
    /// </summary>
    public class RecorderMutexNameProvider : IMutexNameProvider
    {
        public string GetMutexName()
        {
            var majorVersion = typeof(RecorderMutexNameProvider).Assembly.GetName().Version?.Major ?? 0;
            return string.Format(CultureInfo.InvariantCulture, NeverTranslateClass.NeverTranslate("Local\\{{CamtasiaRecorder}}{{{0}}}"), majorVersion);
        }
    }
}
