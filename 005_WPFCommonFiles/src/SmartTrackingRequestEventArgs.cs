/*
 * Carries the smart tracking option chosen for a tracking request.
 */
using System;

using WPFCommonFiles.DataTypes;


namespace WPFCommonFiles
{
    public class SmartTrackingRequestEventArgs:EventArgs
    {
        public SmartTrackingOption Option { get; set; }
    }
}
