/*
 * Describes one straight segment of a volume-to-pixel mapping between two sample points, with the
 * linear transform built from them.
 */
using WPFTimeline.DataTypes;

namespace WPFTimeline.AttachedBehaviors
{
    internal struct AudioSection
    {
        public double volume0;
        public double pixel0;
        public double volume1;
        public double pixel1;

        public LinearTransform volumeToPixel;

        public AudioSection(double volume0, double pixel0, double volume1, double pixel1)
        {
            this.volume0 = volume0;
            this.pixel0 = pixel0;
            this.volume1 = volume1;
            this.pixel1 = pixel1;
            // Built once here, so assigning the public fields later leaves volumeToPixel
            // unchanged.
            volumeToPixel = LinearTransform.InitFromSamplePoints(volume0, pixel0, volume1, pixel1);
        }

        public bool IsVolumeInRange(double volume)
        {
            // Both ends are inclusive, and if volume0 is greater than volume1, no volume matches.
            return volume >= volume0 && volume <= volume1;
        }
   }
}
