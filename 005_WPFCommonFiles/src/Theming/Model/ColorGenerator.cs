using System;
using System.Collections.Generic;
using System.Windows.Media;

using NeverTranslateNS;

namespace Theming.Model
{
    /// <summary>
    /// This class generates any type of color. An appropriate implementation of it will generate
    /// foreground colors and other implementations will generate beckground and accent colors.
    /// </summary>
    public abstract class ColorGenerator : IColorGenerator
    {
        /// <summary>
        /// The minimium decimal value that will be put in a generated color.
        /// </summary>
        protected abstract int Minimum
        {
            get;
        }

        /// <summary>
        /// The maximum decimal value that will be put in a generated color.
        /// </summary>
        protected abstract int Maximum
        {
            get;
        }

        /// <summary>
        /// Built once, when the type is first used, so every caller gets the same generator
        /// instances.
        /// </summary>
        private static readonly Dictionary<string, ColorGenerator> _colorGeneratorTable = CreateTable();

        private static Dictionary<string, ColorGenerator> CreateTable()
        {
            ForegroundColorGenerator foregroundColorGenerator = new ForegroundColorGenerator();
            BackgroundColorGenerator backgroundColorGenerator = new BackgroundColorGenerator();
            AccentColorGenerator accentColorGenerator = new AccentColorGenerator();

            // The "-1" and "-2" tags of a role share one instance, so they also share one Random.
            return new Dictionary<string, ColorGenerator>()
            {
                { "foreground-1", foregroundColorGenerator },
                { "background-1", backgroundColorGenerator },
                { "background-2", backgroundColorGenerator },
                { "accent-1", accentColorGenerator },
                { "accent-2", accentColorGenerator },
            };
        }

        /// <summary>
        /// Returns a color generator based on the passed in tag.
        /// </summary>
        /// <param name="tag">
        /// tag: Determines what kind of color generator is returned.
        /// </param>
        /// <returns>
        /// An object that inherits from the IColorGenerator class.
        /// </returns>
        /// <exception cref="ArgumentException"> If a colorgenerator is not available with provided tag </exception>
        public static IColorGenerator GetGenerator(string tag)
        {
            if (string.IsNullOrEmpty(tag))
            {
                throw new ArgumentException(NeverTranslateClass.NeverTranslate("tag cannot be null or empty"));
            }

            // An unknown tag is not caught here, so the dictionary lookup throws
            // KeyNotFoundException rather than ArgumentException.
            return _colorGeneratorTable[tag];
        }

        /// <summary>
        /// Generates a color depending on what subclass this method is called on. Each subclass returns a
        /// different category of color.
        /// </summary>
        /// <returns> The generated color.</returns>
        public Color GenerateColor()
        {
            // For the usage in this function, the try and catch block 
            // is not necessary because using the checked keyword with explicit casts 
            // will guarantee that no data is lost in the cast.
            byte red = checked((byte)_random.Next(Minimum, Maximum));
            // Random.Next excludes its upper bound, so each channel falls in Minimum to Maximum -
            // 1. For example, 200 and 256 give 200 to 255. Minimum greater than Maximum throws
            // ArgumentOutOfRangeException, and equal bounds always give Minimum. A value outside 0
            // to 255 makes the checked cast throw OverflowException.
            byte green = checked((byte)_random.Next(Minimum, Maximum));
            byte blue = checked((byte)_random.Next(Minimum, Maximum));
            return Color.FromRgb(red, green, blue);
        }

        /// <summary>
        /// The random number generator only needs to be created once since it can create as many
        /// random numbers as possible.
        /// </summary>
        private readonly Random _random = new Random();
    }
}
