using WPFCommonViewModel.ViewModel;
using System;
namespace WPFCamtasia.DebugMenu;

/// <summary>
/// Stores event data collected during an Analytics session for manual verification.
/// </summary>
/// <metadoc>
/// <category>Tool 4 (Shine)</category>
/// <type>class</type>
/// </metadoc>
public sealed class ReveneraCollectedDataEntry : ViewModelBase
{
    /// <summary>
    /// The date the event was collected.
    /// </summary>
    /// <metadoc>
    /// <category>Tool 4 (Shine)</category>
    /// <type>property</type>
    /// </metadoc>
    public DateTime Date
    {
        // Raises change notification through SetProperty, so a grid bound to an entry updates if
        // the time is reassigned after the entry is added.
        get => _date;
        set => SetProperty(ref _date, value);
    }
    private DateTime _date;

    /// <summary>
    /// The group the event belongs to.
    /// </summary>
    /// <metadoc>
    /// <category>Tool 4 (Shine)</category>
    /// <type>property</type>
    /// </metadoc>
    public string Group
    {
        get => _group;
        set => SetProperty(ref _group, value);
    }
    /// <summary>
    /// May hold null, since the collector passes the category through as given.
    /// </summary>
    private string _group;

    /// <summary>
    /// The name of the event.
    /// </summary>
    /// <metadoc>
    /// <category>Tool 4 (Shine)</category>
    /// <type>property</type>
    /// </metadoc>
    public string Event
    {
        get => _event;
        set => SetProperty(ref _event, value);
    }
    private string _event;

    /// <summary>
    /// Additional data collected with the event.
    /// </summary>
    /// <metadoc>
    /// <category>Tool 4 (Shine)</category>
    /// <type>property</type>
    /// </metadoc>
    public string AdditionalData
    {
        get => _additionalData;
        set => SetProperty(ref _additionalData, value);
    }
    /// <summary>
    /// Null for events tracked without a value; for numeric events it holds the number formatted
    /// with the current culture.
    /// </summary>
    private string _additionalData;
}
