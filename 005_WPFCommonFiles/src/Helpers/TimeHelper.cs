/*
 * Converts between frame counts, minute/second/frame parts, seconds and display strings, all
 * scaled by a frame rate. For example, at 30 fps t = 3725 splits into 2 min, 4 s and 5 frames, and
 * CalculateMediaDurationFramesFromParts(30, 2, 4, 5) returns 3725.
 */
using NeverTranslateNS;
using System;
using System.Globalization;
using System.Windows;

namespace WPFCommonFiles.Helpers
{
	public static class TimeHelper
	{
		public static int GetMinutesOnly(double frameRate, long t)
		{
			return (int)(t / frameRate) / 60;
		}

		public static int GetSecondsOnly(double frameRate, long t)
		{
			return (int)(t / frameRate) % 60;
		}

		public static int GetFramesOnly(double frameRate, long t)
		{
			return (int)(t % frameRate);
		}

		public static Int64 CalculateMediaDurationFramesFromParts(double frameRate, int minutes, int seconds, int frames)
		{
			// checked makes an out-of-range result throw OverflowException instead of wrapping.
			return checked((Int64)((minutes * 60 + seconds) * frameRate + frames));
		}

		public static Int64 GetFramesFromObject(object value)
		{
			// A boxed double is truncated toward zero, and any other type, including null, gives
			// 0.
			Int64 frames = 0;
			if (value is Int64)
			{
				frames = (Int64)(value as Nullable<Int64>);
			}
			else if (value is Double)
			{
				frames = (Int64)(value as Nullable<Double>);
			}
			return frames;
		}

		public static string DurationStringFromFrameObject(object value, object parameter, System.Globalization.CultureInfo culture, double editRate)
		{
			var ts = new TimeSpan(0);
			var negativeSign = string.Empty;
			// A null value or a zero edit rate leaves ts at zero, so only the zero time is
			// formatted.
			if (value != null && editRate != 0)
			{
				Int64 frames = GetFramesFromObject(value);
				if (frames < 0)
				{
					negativeSign = NeverTranslateClass.NeverTranslate("-");
					frames = Math.Abs(frames);
				}

				ts = TimeSpan.FromSeconds((frames) / editRate);
			}
			var theDate = new DateTime(ts.Ticks);
			var theString = string.Empty;

			if (parameter != null)
			{
				theString = negativeSign + theDate.ToString((string)parameter, culture);
				// Frames are rebuilt from the milliseconds: 75 frames at 30 fps is 2.5 s, or 500
				// ms, so f = 15, and with "HH:mm:ss" the result is "00:00:02;15".
				double f = Math.Round(theDate.Millisecond / 1000.0 * editRate);
				theString += NeverTranslateClass.NeverTranslate(";") + string.Format(culture, NeverTranslateClass.NeverTranslate("{0:00}"), f);
			}
			else
			{
				string s = ts.TotalHours >= 1.0 ? NeverTranslateClass.NeverTranslate("HH:mm:ss") : NeverTranslateClass.NeverTranslate("mm:ss");
				theString =  negativeSign + theDate.ToString(s, culture);
			}

			return theString;
		}

		public static TimeSpan DurationStringToTimespan(string duration, double editRate)
		{
			// Needs at least four numeric parts; fewer parts throw IndexOutOfRangeException, and
			// non-numbers make int.Parse throw.
			string[] arr = duration.Split(new char[] { ':', ';' });

			//eg 01:25:16;12 hh:mm:ss;ff
			int hours = int.Parse(arr[0]);
			int minutes = int.Parse(arr[1]);
			int seconds = int.Parse(arr[2]);
			int ff = int.Parse(arr[3]);
			// The frame part becomes a fraction of a second, e.g. 12 frames at 24 fps adds 0.5 s.
			return new TimeSpan(hours, minutes, seconds) + TimeSpan.FromSeconds(ff / editRate);
		}

		public static double ConvertFromFramesToSeconds(long frames, double editRate, int decimalPlaces = 0)
		{
			// For example, 45 frames at 30 fps is 1.5, which rounds to 2 with no decimal places.
			return Math.Round(frames / editRate, decimalPlaces, MidpointRounding.AwayFromZero);
		}

		public static long ConvertFromSecondsToFrames(double seconds, double editRate)
		{
			// For example, 1.25 s at 30 fps is 37.5 frames, which rounds away from zero to 38.
			return (long)(Math.Round(seconds * editRate, MidpointRounding.AwayFromZero));
		}
	}
}
