/*
 * Sorts media items by the date they were added and places them in relative-date groups such as
 * today or last month. GroupItem walks an ordered table of date-range tests and returns the label
 * of the first test that matches, so the table order settles any overlap. Undated items get an
 * unknown label, and unmatched ones get a catch-all label. CompareGroup orders labels by their
 * table position in reverse. Compare places undated items after all dated ones.
 */
using System;
using System.Collections.Specialized;
using System.Threading;

namespace WPFCamtasia.MediaBin;

using System.Collections.Generic;
using Sorting;
using WPFCommonFiles.ViewModel;

public class SortByDateAdded : SortStrategy<MediaSourceViewModel>, IGroupItems<MediaSourceViewModel>, IOrderGroups<string>
{
    /// <summary>
    /// Clock read once per GroupItem call; assigning another delegate changes what counts as now
    /// for every range test.
    /// </summary>
    public Func<DateTime> GetCurrentTime { get; set; } = () => DateTime.Now;

    /// <summary>
    /// Keys are predicates taking (dateAdded, now) and values are group labels; insertion order is
    /// both the match order in GroupItem and the order CompareGroup uses.
    /// </summary>
    private readonly OrderedDictionary _timeRangeTable = new()
    {
        { new Func<DateTime, DateTime, bool>(IsToday), WPFElementsRes.Properties.Resources.IDS_DateAdded_Today },
        { new Func<DateTime, DateTime, bool>(IsYesterday), WPFElementsRes.Properties.Resources.IDS_DateAdded_Yesterday },
        { new Func<DateTime, DateTime, bool>(IsEarlierThisWeek), WPFElementsRes.Properties.Resources.IDS_DateAdded_EarlierThisWeek },
        { new Func<DateTime, DateTime, bool>(IsLastWeek), WPFElementsRes.Properties.Resources.IDS_DateAdded_LastWeek },
        { new Func<DateTime, DateTime, bool>(IsEarlierThisMonth), WPFElementsRes.Properties.Resources.IDS_DateAdded_EarlierThisMonth },
        { new Func<DateTime, DateTime, bool>(IsLastMonth), WPFElementsRes.Properties.Resources.IDS_DateAdded_LastMonth },
        { new Func<DateTime, DateTime, bool>(IsEarlierThisYear), WPFElementsRes.Properties.Resources.IDS_DateAdded_EarlierThisYear },
        { new Func<DateTime, DateTime, bool>(IsLastYear), WPFElementsRes.Properties.Resources.IDS_DateAdded_LastYear }
    };

    public override int Compare(MediaSourceViewModel x, MediaSourceViewModel y)
    {
        // A missing date becomes DateTime.MaxValue, so ascending order puts undated items after
        // every dated one, tied with each other.
        DateTime firstDateTime = x.AddedDate ?? DateTime.MaxValue;
        DateTime secondDateTime = y.AddedDate ?? DateTime.MaxValue;

        return DateTime.Compare(firstDateTime, secondDateTime);
    }

    private static DateTime GetStartOfWeek(DateTime dateTime)
    {
        DayOfWeek culturallyCorrectStartDayOfWeek = Thread.CurrentThread.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
        DayOfWeek dayOfWeek = dateTime.DayOfWeek;
        // Days back to the culture's first weekday; with Monday first and a Sunday date, (7 + (0 -
        // 1)) % 7 = 6, so the week began six days earlier. Adding 7 keeps the value non-negative.
        int difference = (7 + (dayOfWeek - culturallyCorrectStartDayOfWeek)) % 7;
        return dateTime.AddDays(-difference).Date;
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
        // Today and yesterday are tested first, so any date reaching this test that is before
        // yesterday is also more than 24 hours before now.
        return dateAdded >= GetStartOfWeek(now) && dateAdded < now.AddDays(-1);
    }

    private static bool IsLastWeek(DateTime dateAdded, DateTime now)
    {
        return dateAdded >= GetStartOfLastWeek(now) && dateAdded < GetStartOfWeek(now);
    }

    private static bool IsEarlierThisMonth(DateTime dateAdded, DateTime now)
    {
        // The upper bound is the start of last week, so last week's days go to IsLastWeek first;
        // if last week began in the previous month, this range is empty.
        return dateAdded >= GetFirstDayOfMonth(now) && dateAdded < GetStartOfLastWeek(now);
    }

    private static bool IsLastMonth(DateTime dateAdded, DateTime now)
    {
        return dateAdded >= GetFirstDayOfLastMonth(now) && dateAdded < GetFirstDayOfMonth(now);
    }

    private static bool IsEarlierThisYear(DateTime dateAdded, DateTime now)
    {
        // In January or February this range is empty, because the first day of last month is not
        // after the first day of the year.
        return dateAdded >= GetFirstDayOfYear(now) && dateAdded < GetFirstDayOfLastMonth(now);
    }

    private static bool IsLastYear(DateTime dateAdded, DateTime now)
    {
        // Matches the whole previous calendar year by its year number, whatever the month.
        return dateAdded.Year == now.Year - 1;
    }

    public object GroupItem(MediaSourceViewModel item)
    {
        if (!item.AddedDate.HasValue)
        {
            return WPFElementsRes.Properties.Resources.IDS_Media_Unknown;
        }

        DateTime dateAdded = item.AddedDate.Value;
        DateTime now = GetCurrentTime();
        foreach (var timeRange in _timeRangeTable.Keys)
        {
            // OrderedDictionary keys are plain objects, so each one is cast back to the predicate
            // type before it is called.
            if (((Func<DateTime, DateTime, bool>)timeRange)(dateAdded, now))
            {
                return _timeRangeTable[timeRange];
            }
        }

        // Reached when no table test matches, for example for dates before the previous calendar
        // year.
        return WPFElementsRes.Properties.Resources.IDS_DateAdded_MoreThanAYearAgo;
    }

    public int CompareGroup(string one, string two)
    {
        if (!_timeRangeTable.TryGetIndexOf(one, out int indexOfOne))
        {
            return 0;
        }

        if (!_timeRangeTable.TryGetIndexOf(two, out int indexOfTwo))
        {
            return 0;
        }

        // Indexes are compared in reverse, so in ascending order the last-year label (index 7)
        // comes before the today label (index 0). A label missing from the table, such as the
        // unknown or catch-all label, compares equal to every other label.
        return indexOfTwo.CompareTo(indexOfOne);
    }
}
