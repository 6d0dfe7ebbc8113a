/*
 * Forwards analytics calls to the native analytics library. Initialize passes the product string
 * "Recorder", and the other calls map one-to-one onto native entry points. TrackAmplitude flattens
 * a property dictionary into parallel arrays, one slot per property in enumeration order, for the
 * native side.
 */
using System.Collections.Generic;
using CamtasiaGeneration.Analytics;

namespace CamtasiaRecorder.NativeMethods.AnalyticsInterop
{
    public class Analytics : IAnalytics
    {
        public void Initialize()
        {
            AnalyticsNativeMethods.CamtasiaAnalytics_Initialize(NeverTranslateNS.NeverTranslateClass.NeverTranslate("Recorder"));
        }

        public void Shutdown()
        {
            AnalyticsNativeMethods.CamtasiaAnalytics_Shutdown();
        }

        public void Track(AnalyticsCategoryTypes analyticsCategory, AnalyticsEventTypes analyticsEvent)
        {
            AnalyticsNativeMethods.CamtasiaAnalytics_Track(analyticsCategory, analyticsEvent);
        }

        public void TrackAmplitude(string eventName, IReadOnlyDictionary<string, object> eventProperties)
        {
            // A null dictionary is treated as empty, so the native call still happens, with
            // zero-length arrays and a count of 0.
            if (eventProperties is null)
            {
                eventProperties = new Dictionary<string, object>();
            }

            var propertyCount = eventProperties.Count;

            var propertyKeys = new string[propertyCount];
            var propertyValueType = new int[propertyCount];
            var propertyValuesString = new string[propertyCount];
            var propertyValuesInt = new int[propertyCount];

            var i = 0;
            foreach (var kvp in eventProperties)
            {
                propertyKeys[i] = kvp.Key ?? string.Empty;

                // Slot type 0 means the int array holds the value and 1 means the string array
                // does. For example, {"clicks": 3, "mode": "full"} gives types [0,1], strings ["",
                // "full"] and ints [3, 0].
                switch (kvp.Value)
                {
                    case int i1:
                        propertyValuesInt[i] = i1;
                        propertyValueType[i] = 0;
                        propertyValuesString[i] = string.Empty;
                        break;
                    // Anything other than a boxed int, such as a long or bool, is sent as its
                    // ToString text, and a null value becomes an empty string.
                    default:
                        propertyValuesString[i] = kvp.Value?.ToString() ?? string.Empty;
                        propertyValueType[i] = 1;
                        break;
                }

                i++;
            }

            AnalyticsNativeMethods.CamtasiaAnalytics_TrackAmplitude(eventName, propertyKeys, propertyValueType, propertyValuesString, propertyValuesInt, propertyCount);
        }
    }
}
