/*
 * Carries loaded cursor clicks as two arrays, with times as doubles and types as ints.
 */
using InteropDependencies;
namespace WPFCommonFiles
{
    public class CursorClicksLoadedArgs : TimelineMediaEventArgs
    {
        public double[] ClickTimes { get; set; }
        public int[] ClickTypes { get; set; }
    }
}
