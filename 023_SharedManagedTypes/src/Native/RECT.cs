/*
 * Integer rectangle edges, with width and height derived from them.
 */
using System;

namespace SharedManagedTypes.Native
{
    public struct RECT
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        public RECT(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        /// <summary>
        /// Abs keeps the size positive even when edges are swapped, e.g. Left 50 and Right 10 give
        /// Width 40.
        /// </summary>
        public int Width => Math.Abs(Right - Left);
        public int Height => Math.Abs(Bottom - Top);
    }
}
