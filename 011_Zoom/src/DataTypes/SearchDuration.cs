/*
 * Time ranges for a meetings search, numbered zero to nine, so default(SearchDuration) is
 * Last30Days.
 */
namespace Zoom.DataTypes
{
    public enum SearchDuration
    {
        Last30Days = 0,
        Last60Days = 1,
        Last90Days = 2,
        CurrentYear = 3,
        LastYear = 4,
        TwoYearsAgo = 5,
        ThreeYearsAgo = 6,
        FourYearsAgo = 7,
        FiveYearsAgo = 8,
        AllTime = 9
    }
}
