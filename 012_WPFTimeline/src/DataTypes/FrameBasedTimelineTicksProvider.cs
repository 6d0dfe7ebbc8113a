/*
 * Builds, for a given frame rate, a table of ruler tick spacings from finest to coarsest, each
 * entry giving frames per major tick and how many minor and tiny subdivisions to draw. At 60 and
 * 30 frames per second the table starts at an eighth of a second, at 50 it starts at half a
 * second, and at any other rate it starts at one second; all three branches then climb through
 * whole seconds and minutes up to 256 minutes. TimelineTicks stays null until SetFrameRate runs,
 * and each call replaces it with a new list.
 */
using System.Collections.Generic;

using WPFCommonFiles;
using WPFTimeline.Interfaces;

namespace WPFTimeline.DataTypes
{
    public class FrameBasedTimelineTicksProvider : ITimelineTicksProvider
    {
        /// <summary>
        /// For a positive frame rate the entries are added in ascending FramesPerMajorTick order,
        /// so their position in the list ranks them from finest to coarsest; a frame rate of 0
        /// makes every spacing 0.
        /// </summary>
        public List<TimelineTickData> TimelineTicks { get; private set; }

        public void SetFrameRate(int frameRate)
        {
            // The multiplier is frames per second, so multiplier * n is n seconds expressed in
            // frames.
            int multiplier = frameRate;
            // Checked arithmetic throws OverflowException instead of wrapping when the frame rate
            // is too large; at 30 frames per second one minute is 1800 frames.
            int maxRange = checked(multiplier * 60);// frames * framesPerSeconds = frames per minute.
            // A fresh list is created, so a second call discards the table built for the previous
            // frame rate.
            TimelineTicks = new();

            if ((frameRate == 60) ||
                (frameRate == 30))
            {
                // Integer division truncates the sub-second spacings: 60 / 8 gives 7 frames and 30
                // / 8 gives 3, while 60 / 4 is 15 and 30 / 4 is 7.
                TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: multiplier / 8, minorTicksPerMajorTick: 5, tinyTicksPerMinorTick: 3)); // 0.125sec
                TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: multiplier / 4, minorTicksPerMajorTick: 5, tinyTicksPerMinorTick: 3)); // 0.25sec
                TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: multiplier / 2, minorTicksPerMajorTick: 5, tinyTicksPerMinorTick: 3)); // .5sec
                TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: multiplier * 1, minorTicksPerMajorTick: 5, tinyTicksPerMinorTick: 3)); // 1sec
                // From two seconds up to five seconds the minor count equals the number of
                // seconds, so minor ticks fall once per second; at 30 frames per second the 3
                // second entry is 90 frames split into 3 minors of 30.
                TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: multiplier * 2, minorTicksPerMajorTick: 2, tinyTicksPerMinorTick: 2)); // 2 sec
                TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: multiplier * 3, minorTicksPerMajorTick: 3, tinyTicksPerMinorTick: 2)); // 3 sec
                TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: multiplier * 4, minorTicksPerMajorTick: 4, tinyTicksPerMinorTick: 2)); // 4 sec
                TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: multiplier * 5, minorTicksPerMajorTick: 5, tinyTicksPerMinorTick: 2)); // 5 sec
                // Ten seconds split into 2 minors of 5 seconds, and 5 tiny ticks per minor put a
                // tiny tick at every second.
                TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: multiplier * 10, minorTicksPerMajorTick: 2, tinyTicksPerMinorTick: 5)); // 10 sec
                TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: multiplier * 15, minorTicksPerMajorTick: 3, tinyTicksPerMinorTick: 5)); // 15 sec
                TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: multiplier * 20, minorTicksPerMajorTick: 2, tinyTicksPerMinorTick: 2)); // 20 sec
                TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: multiplier * 30, minorTicksPerMajorTick: 3, tinyTicksPerMinorTick: 2)); // 30 sec
                // One minute is maxRange, 3600 frames at 60 frames per second, split into 2 minors
                // of 30 seconds and 3 tiny ticks of 10 seconds.
                TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: maxRange /*MINUTE*/, minorTicksPerMajorTick: 2, tinyTicksPerMinorTick: 3)); // 60 sec
                // The minute spacings then double, apart from the 30 minute step between 16 and
                // 64; at 60 frames per second the largest entry, 256 minutes, is 921,600 frames.
                TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: maxRange * 2 /*2 min*/, minorTicksPerMajorTick: 2, tinyTicksPerMinorTick: 2)); // 120 sec
                TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: maxRange * 4 /*4 min*/, minorTicksPerMajorTick: 2, tinyTicksPerMinorTick: 2)); // 240 sec
                TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: maxRange * 8 /*8 min*/, minorTicksPerMajorTick: 2, tinyTicksPerMinorTick: 2)); // 480 sec
                TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: maxRange * 16 /*16 min*/, minorTicksPerMajorTick: 2, tinyTicksPerMinorTick: 2)); // 960 sec
                TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: maxRange * 30 /*30 min*/, minorTicksPerMajorTick: 2, tinyTicksPerMinorTick: 2)); // 1,800 sec
                TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: maxRange * 64 /*64 min (approx 1hr)*/, minorTicksPerMajorTick: 2, tinyTicksPerMinorTick: 2)); // 3,840 sec
                TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: maxRange * 128 /*128 min */, minorTicksPerMajorTick: 2, tinyTicksPerMinorTick: 2)); // 7680.
                TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: maxRange * 256 /*approx 4 hours*/, minorTicksPerMajorTick: 2, tinyTicksPerMinorTick: 2));  // 15,360 sec
            }
            else if (frameRate == 50)
            {
                // At 50 frames per second the finest spacing is 25 frames, with 5 minors of 5
                // frames and a tiny tick on every frame.
                TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: multiplier / 2, minorTicksPerMajorTick: 5, tinyTicksPerMinorTick: 5)); // 0.5sec
            	// One second is 50 frames, giving minors of 10 frames and tiny ticks every 2
            	// frames.
            	TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: multiplier *  1, minorTicksPerMajorTick: 5, tinyTicksPerMinorTick: 5)); // 1sec
            	TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: multiplier *  2, minorTicksPerMajorTick: 2, tinyTicksPerMinorTick: 5)); // 2 sec
            	TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: multiplier *  3, minorTicksPerMajorTick: 3, tinyTicksPerMinorTick: 5)); // 3 sec
            	TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: multiplier *  4, minorTicksPerMajorTick: 2, tinyTicksPerMinorTick: 5)); // 4 sec
            	TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: multiplier *  5, minorTicksPerMajorTick: 3, tinyTicksPerMinorTick: 5)); // 5 sec
            	TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: multiplier * 10, minorTicksPerMajorTick: 2, tinyTicksPerMinorTick: 5)); // 10 sec
            	TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: multiplier * 15, minorTicksPerMajorTick: 3, tinyTicksPerMinorTick: 5)); // 15 sec
            	TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: multiplier * 20, minorTicksPerMajorTick: 2, tinyTicksPerMinorTick: 5)); // 20 sec
            	TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: multiplier * 30, minorTicksPerMajorTick: 2, tinyTicksPerMinorTick: 5)); // 30 sec
            	// Here maxRange is 3000 frames, and every entry from this point on keeps 2 minors
            	// with 5 tiny ticks each.
            	TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: maxRange /* 1 mins*/, minorTicksPerMajorTick: 2, tinyTicksPerMinorTick: 5)); // 60 sec
            	TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: maxRange * 2 /* 2 mins*/, minorTicksPerMajorTick: 2, tinyTicksPerMinorTick: 5)); // 120 sec
            	TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: maxRange * 4 /* 4 mins*/, minorTicksPerMajorTick: 2, tinyTicksPerMinorTick: 5)); // 240 sec
            	TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: maxRange * 8 /* 8 mins*/, minorTicksPerMajorTick: 2, tinyTicksPerMinorTick: 5)); // 480 sec
            	TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: maxRange * 16 /* 16 mins*/, minorTicksPerMajorTick: 2, tinyTicksPerMinorTick: 5)); // 960 sec
            	TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: maxRange * 30 /* 30 mins*/, minorTicksPerMajorTick: 2, tinyTicksPerMinorTick: 5)); // 1,800 sec
            	TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: maxRange * 64 /* 64 mins (approx 1hr)*/, minorTicksPerMajorTick: 2, tinyTicksPerMinorTick: 5)); // 3,840 sec
            	TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: maxRange * 128 /* 128 mins */, minorTicksPerMajorTick: 2, tinyTicksPerMinorTick: 5)); // 7680.
            	TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: maxRange * 256 /* approx 4 hours*/, minorTicksPerMajorTick: 2, tinyTicksPerMinorTick: 5));// 15,360 sec
            }
            else
            {
                // Every other frame rate starts at one second; at 24 frames per second that is 24
                // frames, split into 5 minors and 25 tiny ticks.
                TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: multiplier * 1, minorTicksPerMajorTick: 5, tinyTicksPerMinorTick: 5)); // 1 sec
                TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: multiplier * 2, minorTicksPerMajorTick: 2, tinyTicksPerMinorTick: 5)); // 2 sec
                TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: multiplier * 3, minorTicksPerMajorTick: 3, tinyTicksPerMinorTick: 5)); // 3 sec
                TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: multiplier * 4, minorTicksPerMajorTick: 2, tinyTicksPerMinorTick: 5)); // 4 sec
                TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: multiplier * 5, minorTicksPerMajorTick: 3, tinyTicksPerMinorTick: 5)); // 5 sec
                TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: multiplier * 10, minorTicksPerMajorTick: 2, tinyTicksPerMinorTick: 5)); // 10 sec
                TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: multiplier * 15, minorTicksPerMajorTick: 3, tinyTicksPerMinorTick: 5)); // 15 sec
                TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: multiplier * 20, minorTicksPerMajorTick: 2, tinyTicksPerMinorTick: 5)); // 20 sec
                TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: multiplier * 30, minorTicksPerMajorTick: 2, tinyTicksPerMinorTick: 5)); // 30 sec
                // At 24 frames per second one minute is 1440 frames, giving minors of 30 seconds
                // and tiny ticks every 6 seconds.
                TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: maxRange /*MINUTE*/, minorTicksPerMajorTick: 2, tinyTicksPerMinorTick: 5)); // 60 sec
                TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: maxRange * 2 /*2 min*/, minorTicksPerMajorTick: 2, tinyTicksPerMinorTick: 5)); // 120 sec
                TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: maxRange * 4 /*4 min*/, minorTicksPerMajorTick: 2, tinyTicksPerMinorTick: 5)); // 240 sec
                TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: maxRange * 8 /*8 min*/, minorTicksPerMajorTick: 2, tinyTicksPerMinorTick: 5)); // 480 sec
                TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: maxRange * 16 /*16 min*/, minorTicksPerMajorTick: 2, tinyTicksPerMinorTick: 5)); // 960 sec
                TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: maxRange * 30 /*30 min*/, minorTicksPerMajorTick: 2, tinyTicksPerMinorTick: 5)); // 1,800 sec
                TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: maxRange * 64 /*64 min (approx 1hr)*/, minorTicksPerMajorTick: 2, tinyTicksPerMinorTick: 5)); // 3,840 sec
                TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: maxRange * 128 /*128 min */, minorTicksPerMajorTick: 2, tinyTicksPerMinorTick: 5)); // 7680.
                // At 24 frames per second this coarsest entry is 368,640 frames.
                TimelineTicks.Add(new TimelineTickData(framesPerMajorTick: maxRange * 256 /* approx 4 hours*/, minorTicksPerMajorTick: 2, tinyTicksPerMinorTick: 5)); // 15,360 sec
            }
        }
    }
}
