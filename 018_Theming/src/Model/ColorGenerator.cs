/*
 * Produces random RGB colors whose channel range each subclass sets, and maps tag strings to
 * generator instances. The static table is built once, on first use of the class. Both background
 * tags share one instance and both accent tags share another, so each pair draws from one random
 * sequence.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace Theming.Model
{
	public abstract class ColorGenerator : IColorGenerator
	{
		private static readonly Dictionary<string, ColorGenerator> _colorGeneratorTable = CreateTable();
		private readonly Random _random = new Random();

		private static Dictionary<string, ColorGenerator> CreateTable()
		{
			var foregroundColorGenerator = new ForegroundColorGenerator();
			var backgroundColorGenerator = new BackgroundColorGenerator();
			var accentColorGenerator = new AccentColorGenerator();
			
			var table = new Dictionary<string, ColorGenerator>
			{
				{ "foreground-1", foregroundColorGenerator },
				{ "background-1", backgroundColorGenerator },
				{ "background-2", backgroundColorGenerator },
				{ "accent-1", accentColorGenerator },
				{ "accent-2", accentColorGenerator }
			};

			return table;
		}

		public static IColorGenerator GetGenerator(string tag)
		{
			if (String.IsNullOrEmpty(tag)) throw new ArgumentException(nameof(tag));

			// An unknown tag makes the indexer throw KeyNotFoundException.
			return _colorGeneratorTable[tag];
		}


		public Color GenerateColor()
		{
			// Next excludes its upper bound, so 150 and 255 give 150 to 254, while equal bounds
			// such as 255 and 255 always return 255.
			var red = (byte)_random.Next(Minimum, Maximum);
			var green = (byte)_random.Next(Minimum, Maximum);
			var blue = (byte)_random.Next(Minimum, Maximum);
			return Color.FromRgb(red, green, blue);
		}

		protected abstract int Minimum { get; }
		protected abstract int Maximum { get; }
	}
}
