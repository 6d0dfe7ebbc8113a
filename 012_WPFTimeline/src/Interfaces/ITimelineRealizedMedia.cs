namespace WPFTimeline.Interfaces
{
    /// <summary>
    /// A media view the timeline has realized (created for media in view).
    /// </summary>
    public interface ITimelineRealizedMedia
    {
    }
}
