/*
 * CaptioningState declares no named members, so none of its values has a name.
 */
namespace ObsaDex.Api.PresentationApi
{
    public enum CaptioningState
    {
    }
}
