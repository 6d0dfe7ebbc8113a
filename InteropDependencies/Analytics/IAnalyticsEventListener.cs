using System.Collections.Generic;

namespace InteropDependencies.Analytics
{
    /// <summary>
    /// Receives each analytics event the engine tracks, once registered with
    /// <see cref="IAnalyticsGate.SetAnalyticsEventListener"/>.
    /// </summary>
    public interface IAnalyticsEventListener
    {
        void OnTrackedEvent(string category, string eventName);

        void OnTrackedEventWithNumericValue(string category, string eventName, double value);

        void OnTrackedEventWithTextValue(string category, string eventName, string value);

        void OnTrackedEventWithCustomValue(string category, string eventName, IReadOnlyDictionary<string, string> values);
    }
}
