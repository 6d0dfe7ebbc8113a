/*
 * Sorts media by when it was added and labels each item with a relative-date group such as today,
 * last week or last year. GroupItem tests the predicates in _timeRangeTable in insertion order
 * against the replaceable clock and takes the label of the first match. CompareGroup ranks groups
 * by their position in that same table. Items with no added date get a separate unknown label.
 */
using System;
using System.Threading;
using WPFCamtasia.ViewModel;
using WPFCommonFiles.ViewModel;
using WPFCamtasia.Sorting;
using System.Collections.Specialized;
using WPFElementsRes.Properties;

namespace WPFCamtasia.MediaBin
{
    public class SortByDateAdded : SortStrategy<MediaSourceViewModel>, IGroupItems<MediaSourceViewModel>, IOrderGroups<string>
    {
        /// <summary>
        /// Clock used by GroupItem; it defaults to the current UTC time, so grouping follows UTC
        /// calendar days.
        /// </summary>
        public Func<DateTime> GetCurrentTime { get; set; } = () => DateTime.UtcNow; 

        /// <summary>
        /// Maps each predicate to its label, and the order matters twice: the first matching
        /// predicate wins in GroupItem, and the entry index is the group's rank in CompareGroup.
        /// For example, an item from yesterday gets the yesterday label before the week ranges are
        /// tried.
        /// </summary>
        private readonly OrderedDictionary _timeRangeTable = new OrderedDictionary()
        {
			{ new Func<DateTime, DateTime, bool>(IsToday),              Resources.IDS_DateAdded_Today },
			{ new Func<DateTime, DateTime, bool>(IsYesterday),          Resources.IDS_DateAdded_Yesterday },
			{ new Func<DateTime, DateTime, bool>(IsEarlierThisWeek),    Resources.IDS_DateAdded_EarlierThisWeek },
			{ new Func<DateTime, DateTime, bool>(IsLastWeek),           Resources.IDS_DateAdded_LastWeek },
			{ new Func<DateTime, DateTime, bool>(IsEarlierThisMonth),   Resources.IDS_DateAdded_EarlierThisMonth },
			{ new Func<DateTime, DateTime, bool>(IsLastMonth),          Resources.IDS_DateAdded_LastMonth },
			{ new Func<DateTime, DateTime, bool>(IsEarlierThisYear),    Resources.IDS_DateAdded_EarlierThisYear },
			{ new Func<DateTime, DateTime, bool>(IsLastYear),           Resources.IDS_DateAdded_LastYear },
			{ new Func<DateTime, DateTime, bool>(IsMoreThanAYearAgo),   Resources.IDS_DateAdded_MoreThanAYearAgo }
        };

		public override int Compare(MediaSourceViewModel x, MediaSourceViewModel y)
		{
			// A missing date counts as DateTime.MaxValue, so undated items sort after every dated
			// one in ascending order.
			DateTime xDate = x.AddedDate ?? DateTime.MaxValue;
			DateTime yDate = y.AddedDate ?? DateTime.MaxValue;

			return DateTime.Compare(xDate, yDate);
		}

        private static DateTime GetStartOfWeek(DateTime dateTime)
        {
            var firstDayOfWeek = Thread.CurrentThread.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
            var dayOfWeek = dateTime.DayOfWeek;
            // Steps back to the culture's first day of the week. A Thursday with Sunday first goes
            // (7 + 4 - 0) % 7 = 4 days back, and a Sunday with Monday first goes (7 + 0 - 1) % 7 =
            // 6 days back; adding 7 keeps the remainder non-negative.
            return dateTime.AddDays(-((7 + (dayOfWeek - firstDayOfWeek)) % 7)).Date;
        }

        private static DateTime GetStartOfLastWeek(DateTime dateTime)
        {
            return GetStartOfWeek(dateTime).AddDays(-7);
        }

        private static DateTime GetFirstDayOfMonth(DateTime dateTime)
        {
            return new DateTime(dateTime.Year, dateTime.Month, 1);
        }

        private static DateTime GetFirstDayOfLastMonth(DateTime dateTime)
        {
            // AddMonths rolls over the year, so any January date gives the first of December of
            // the previous year.
            return GetFirstDayOfMonth(dateTime).AddMonths(-1);
        }

        private static DateTime GetFirstDayOfYear(DateTime dateTime)
        {
            return new DateTime(dateTime.Year, 1, 1);
        }
     
        private static bool IsToday(DateTime dateAdded, DateTime now)
        {
            return dateAdded.Date == now.Date;
        }

        private static bool IsYesterday(DateTime dateAdded, DateTime now)
        {
            return dateAdded.Date == now.AddDays(-1).Date;
        }

        private static bool IsEarlierThisWeek(DateTime dateAdded, DateTime now)
        {
            // The upper bound is exactly 24 hours before now, not midnight, so it moves with the
            // current time of day.
            return dateAdded >= GetStartOfWeek(now) && dateAdded < now.AddDays(-1);
        }

        private static bool IsLastWeek(DateTime dateAdded, DateTime now)
        {
            return dateAdded >= GetStartOfLastWeek(now) && dateAdded < GetStartOfWeek(now);
        }

        private static bool IsEarlierThisMonth(DateTime dateAdded, DateTime now)
        {
            // Bounded above by the start of last week, which leaves last week and this week to the
            // earlier entries.
            return dateAdded >= GetFirstDayOfMonth(now) && dateAdded < GetStartOfLastWeek(now);
        }

        private static bool IsLastMonth(DateTime dateAdded, DateTime now)
        {
            return dateAdded >= GetFirstDayOfLastMonth(now) && dateAdded < GetFirstDayOfMonth(now);
        }

        private static bool IsEarlierThisYear(DateTime dateAdded, DateTime now)
        {
            return dateAdded >= GetFirstDayOfYear(now) && dateAdded < GetFirstDayOfLastMonth(now);
        }

        private static bool IsLastYear(DateTime dateAdded, DateTime now)
        {
            // Compares year numbers only: with now in year N, any date in year N-1 matches, though
            // a last-month date in it is already claimed by the earlier entry.
            return dateAdded.Year == now.Year - 1;
        }

        private static bool IsMoreThanAYearAgo(DateTime dateAdded, DateTime now)
        {
            return dateAdded.Year > now.Year - 1;
        }

        public object GroupItem(MediaSourceViewModel item)
        {
            if (!item.AddedDate.HasValue)
            {
                return Resources.IDS_Media_Unknown;
            }

            DateTime addedDate = item.AddedDate.Value;
            DateTime now = GetCurrentTime();

            // Keys are enumerated in insertion order, which is what gives the table order its
            // meaning.
            foreach (var timeRange in this._timeRangeTable.Keys)
            {
                if (((System.Func<DateTime, DateTime, bool>)timeRange).Invoke(addedDate, now))
                {
                    return this._timeRangeTable[timeRange];
                }
            }

            // Reached only when no predicate in the table matches.
            return Resources.IDS_DateAdded_MoreThanAYearAgo;
        }

        public int CompareGroup(string one, string two)
        {
            // A label not found among the table values, such as the unknown-date label, makes the
            // pair compare equal.
            int oneIndex; if (!_timeRangeTable.TryGetIndexOf(one, out oneIndex)) { return 0; }
            int twoIndex; if (!_timeRangeTable.TryGetIndexOf(two, out twoIndex)) { return 0; }

            return oneIndex.CompareTo(twoIndex);
        }
    }
}
