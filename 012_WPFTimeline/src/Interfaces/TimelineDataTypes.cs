/*
 * Shared timeline types: names of media properties, plus delegates that look up media by id and
 * check how many media are selected.
 */
using WPFCommonFiles.DataTypes;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.Interfaces
{
    public enum MediaPropertyName
    {
        IsLocked,
        IsInvisible
    }
}

namespace WPFTimeline
{
    public delegate IMediaViewModel GetMediaFromIdFunction(ObjectId mediaId);
    public delegate bool HasNumberOfMediaSelectedFunction(int numberOfMedia);
}
