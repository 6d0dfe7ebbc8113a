/*
 * A mutable pair of integer X and Y coordinates.
 */
namespace WPFCommonFiles.WindowPlacement
{
    public struct POINT
    {
        public int X;
        public int Y;

        public POINT(int x, int y)
        {
            X = x;
            Y = y;
        }
    }
}
