/*
 * Fits a line y = m x + b through two points, then maps values with Transform or the * operator;
 * (0, 10) and (2, 20) give m 5 and b 10.
 */
namespace WPFTimeline.DataTypes
{
    struct LinearTransform
    {
        // y = mx + b
        public double m, b;

        public static LinearTransform InitFromSamplePoints(double x0, double y0, double x1, double y1)
        {
            LinearTransform lt = new();
            // Equal x values give an infinite or NaN slope instead of an exception.
            lt.m = (y1 - y0) / (x1 - x0);
            lt.b = y0 - lt.m * x0;
            return lt;
        }

        public double Transform(double x)
        {
            return m * x + b;
        }

        public static double operator *(LinearTransform lt, double x)
        {
            return lt.Transform(x);
        }
    }
}
