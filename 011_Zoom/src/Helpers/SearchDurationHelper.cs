using System;
using Zoom.DataTypes;

namespace Zoom.Helpers
{
    public static class SearchDurationHelper
    {
        /// <summary>
        /// The first and last day of the chosen span, ending today for the "last" and "current"
        /// spans, or the last day of that year for a past year.
        /// </summary>
        public static (DateTime startDate, DateTime endDate) GetDateRangeFromSelectedSearchDuration(SearchDuration searchDuration)
        {
            DateTime today = DateTime.Today;
            switch (searchDuration)
            {
                case SearchDuration.Last30Days: return (today.AddDays(-30), today);
                case SearchDuration.Last60Days: return (today.AddDays(-60), today);
                case SearchDuration.Last90Days: return (today.AddDays(-90), today);
                case SearchDuration.CurrentYear: return (new DateTime(today.Year, 1, 1), today);
                case SearchDuration.AllTime: return (new DateTime(today.Year - 5, 1, 1), today);
                default:
                    int year = today.Year - (searchDuration - SearchDuration.CurrentYear);
                    return (new DateTime(year, 1, 1), new DateTime(year, 12, 31));
            }
        }
    }
}
