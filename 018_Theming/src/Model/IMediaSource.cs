/*
 * Exposes a settable source path for a media item.
 */
using Theming.Model.JsonConversion;

namespace Theming.Model
{
    public interface IMediaSource
    {
        string SourcePath { get; set; }
    }
}
