using System;
using System.Collections.ObjectModel;
using WPFCommonViewModel.ViewModel;

namespace WPFCamtasia.DebugMenu;

/// <summary>
/// ViewModel for ReveneraCollectedEventsWindow
/// </summary>
/// <metadoc>
/// <category>Tool 4 (Shine)</category>
/// <type>class</type>
/// </metadoc>
public sealed class ReveneraCollectedEventsViewModel : ViewModelBase
{
    /// <summary>
    /// Constructor
    /// </summary>
    /// <metadoc>
    /// <category>Tool 4 (Shine)</category>
    /// <type>function</type>
    /// </metadoc>
    public ReveneraCollectedEventsViewModel(ReveneraEventCollector collector)
    {
        // The collection is not copied, so entries added by the collector later appear in any view
        // bound to this property.
        _collector = collector ?? throw new ArgumentNullException(nameof(collector));
    }

    /// <summary>
    /// The data that has been collected.
    /// </summary>
    /// <metadoc>
    /// <category>Tool 4 (Shine)</category>
    /// <type>property</type>
    /// </metadoc>
    public ObservableCollection<ReveneraCollectedDataEntry> CollectedData => _collector.CollectedData;

    /// <summary>
    /// Shared with the collector, which owns the collection and adds to it.
    /// </summary>
    private readonly ReveneraEventCollector _collector;
}
