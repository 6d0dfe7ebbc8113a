/*
 * An immutable step entry that pairs a source index with a display title, with value equality as a
 * record; a null title is stored as an empty string.
 */
namespace WPFCamtasia.Snagit
{
    public record SnagxStepViewModel
    {
        public SnagxStepViewModel(int sourceIndex, string title)
        {
            SourceIndex = sourceIndex;
            Title = title ?? string.Empty;
        }

        public int SourceIndex { get; }

        public string Title { get; }
    }
}
