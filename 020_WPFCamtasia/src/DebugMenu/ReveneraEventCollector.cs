using System;
using System.Collections.ObjectModel;
using System.Linq;
using FeatureSwitching;
using InteropDependencies.Analytics;
using NeverTranslateNS;
using Prism.Events;
using WPFCommonFiles.Events;

namespace WPFCamtasia.DebugMenu;

/// <summary>
/// Receives analytic events and notifies subscribers.
/// </summary>
/// <metadoc>
/// <category>Tool 4 (Shine)</category>
/// <type>class</type>
/// </metadoc>
public sealed class ReveneraEventCollector : IAnalyticsEventListener
{
    /// <summary>
    /// Modified only on the dispatcher thread, through AddEntry, so bound views may observe it
    /// directly.
    /// </summary>
    public ObservableCollection<ReveneraCollectedDataEntry> CollectedData { get; } = new();

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <metadoc>
    /// <category>Tool 4 (Shine)</category>
    /// <type>function</type>
    /// </metadoc>
    public ReveneraEventCollector(
        ICamtasiaFeatureManager featureManager,
        IAnalyticsGate analyticsGate,
        IEventAggregator eventAggregator)
    {
        _featureManager = featureManager ?? throw new ArgumentNullException(nameof(featureManager));
        _analyticsGate = analyticsGate ?? throw new ArgumentNullException(nameof(analyticsGate));
        _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
    }
        
    /// <summary>
    /// Enables the object.
    /// </summary>
    /// <metadoc>
    /// <category>Tool 4 (Shine)</category>
    /// <type>function</type>
    /// </metadoc>
    public void Initialize()
    {
        // When the debug menu feature is off the collector never registers, and the collection
        // stays empty.
        if( !_featureManager.IsFeatureEnabled(FeatureSwitchNames.DebugMenu) )
            return;

        // Registering this object makes it the gate's listener, and it stays registered until the
        // editor begins closing.
        _analyticsGate.SetAnalyticsEventListener( this );
        _eventAggregator.GetEvent<EditorClosingEvent>().Subscribe(OnEditorClosing);
    }

    /// <summary>
    /// Called when the editor begins closing.
    /// </summary>
    /// <metadoc>
    /// <category>Tool 4 (Shine)</category>
    /// <type>function</type>
    /// </metadoc>
    private void OnEditorClosing()
    {
        // Unregisters so no further events are queued to the dispatcher while the application
        // shuts down.
        _analyticsGate.ClearAnalyticsEventListener();
    }
        
    /// <summary>
    /// IAnalyticsEventListener interface implementation.
    /// </summary>
    /// <metadoc>
    /// <category>Tool 4 (Shine)</category>
    /// <type>function</type>
    /// </metadoc>
    public void OnTrackedEvent(string category, string eventName)
    {
        // default here is a null string, so plain events show no additional data.
        AddEntry(category, eventName, default);
    }

    /// <summary>
    /// IAnalyticsEventListener interface implementation.
    /// </summary>
    /// <metadoc>
    /// <category>Tool 4 (Shine)</category>
    /// <type>function</type>
    /// </metadoc>
    public void OnTrackedEventWithNumericValue(string category, string eventName, double value)
    {
        // Formatted with the current culture, so 1.5 may appear as "1,5" in some locales.
        AddEntry(category, eventName, value.ToString());
    }

    /// <summary>
    /// IAnalyticsEventListener interface implementation.
    /// </summary>
    /// <metadoc>
    /// <category>Tool 4 (Shine)</category>
    /// <type>function</type>
    /// </metadoc>
    public void OnTrackedEventWithTextValue(string category, string eventName, string value)
    {
        AddEntry(category, eventName, value);
    }

    /// <summary>
    /// IAnalyticsEventListener interface implementation.
    /// </summary>
    /// <metadoc>
    /// <category>Tool 4 (Shine)</category>
    /// <type>function</type>
    /// </metadoc>
    public void OnTrackedEventWithCustomValue(
        string category,
        string eventName,
        System.Collections.Generic.IReadOnlyDictionary<string, string> values)
    {
        // Pairs are joined in the dictionary's enumeration order, for example {a:1, b:2} gives
        // "a=1, b=2"; an empty dictionary gives an empty string.
        AddEntry(category, eventName, String.Join(", ".NeverTranslate(), values.Select(kvp => (kvp.Key + "=" + kvp.Value).NeverTranslate())));
    }

    /// <summary>
    /// Adds a collected analytic event to the data structure.
    /// </summary>
    /// <metadoc>
    /// <category>Tool 4 (Shine)</category>
    /// <type>function</type>
    /// </metadoc>
    private void AddEntry(string category, string eventName, string additionalData)
    {
        // The timestamp is taken when the event arrives, before the add is queued to the
        // dispatcher.
        ReveneraCollectedDataEntry dataEntry = new()
                                               {
                                                   Date = DateTime.Now,
                                                   Group = category,
                                                   Event = eventName,
                                                   AdditionalData = additionalData,
                                               };

        // Invoke on the main thread to prevent out of thread access exceptions when databinding to the view.
        System.Windows.Application.Current.Dispatcher.BeginInvoke(() => CollectedData.Add(dataEntry));
    }

    private readonly ICamtasiaFeatureManager _featureManager;
    private readonly IAnalyticsGate _analyticsGate;
    private readonly IEventAggregator _eventAggregator;
}
