// Stands in for the native recorder analytics of the recorder's native library, an analytics
// service that is not rebuilt: the events are accepted and not sent anywhere.
using System.Collections.Generic;

namespace VelneRo
{
    public static class RecorderAnalytics
    {
        public static void Track(int analyticsCategory, int analyticsEvent)
        {
        }

        public static void TrackAmplitude(string eventName, IDictionary<string, object> eventProperties)
        {
        }
    }
}
