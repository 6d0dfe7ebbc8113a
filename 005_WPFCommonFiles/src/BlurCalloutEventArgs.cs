/*
 * Carries blur settings; InvertBlur is a nullable bool, so it has a third, unset state beside true
 * and false.
 */
using InteropDependencies;
using System;

namespace WPFCommonFiles
{
    public class BlurCalloutEventArgs : EventArgs
    {
        public double Intensity { get; set; }
        public bool IntensityRevertable { get; set; }
        public bool? InvertBlur { get; set; }
        public bool InvertBlurRevertable { get; set; }
    }
}
