namespace WPFCommonFiles.Bridge
{
    /// <summary>
    /// One selectable item of a bridge tool tab.
    /// </summary>
    public interface IBridgeItemViewModel
    {
        string Id { get; }

        bool IsEnabled { get; set; }

        bool IsSelected { get; set; }
    }
}
