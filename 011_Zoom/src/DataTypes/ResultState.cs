/*
 * States of a meetings search result, with Initializing as the zero default.
 */
namespace Zoom.DataTypes
{
    public enum ResultState
    {
        Initializing = 0,
        HasMeetings = 1,
        NoMeetingResults = 2,
        Offline = 3
    }
}
