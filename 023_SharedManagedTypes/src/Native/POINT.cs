/*
 * A pair of integer X and Y coordinates, set through one constructor.
 */
namespace SharedManagedTypes.Native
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
