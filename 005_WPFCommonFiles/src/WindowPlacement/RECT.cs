/*
 * Holds the four integer edges of a rectangle.
 */
using System;

namespace WPFCommonFiles.WindowPlacement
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
        /// Math.Abs keeps the size positive even when the edges are reversed; Left 100 and Right 40
        /// give a Width of 60.
        /// </summary>
        public int Width => Math.Abs(Right - Left);

        public int Height => Math.Abs(Bottom - Top);
    }
}
