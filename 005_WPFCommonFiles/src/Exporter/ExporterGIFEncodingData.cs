/*
 * Holds GIF export settings, a frame rate and a loop item, with change notification from the base
 * class. Both values are valid only when the frame rate is between 1 and 30 and the loop count
 * appears in ExporterDefines.ValidGifLoop. FixWithDefaultValueIfInvalid resets only the values
 * that fail.
 */
using System;
using System.Linq;

namespace WPFCommonFiles.Exporter
{
    public class ExporterGIFEncodingData : ExporterSettingsData
    {
        private const int DefaultFrameRate = 30;
        private const int DefaultLoopCount = 0;

        private int _frameRate = DefaultFrameRate;
        private ExporterGIFLoopItem _loop = new ExporterGIFLoopItem { LoopCount = DefaultLoopCount };

        public int FrameRate
        {
            get
            {
                return _frameRate;
            }
            set
            {
                SetProperty(ref _frameRate, value);
            }
        }

        public ExporterGIFLoopItem Loop
        {
            get
            {
                return _loop;
            }
            set
            {
                SetProperty(ref _loop, value);
            }
        }

        public override bool IsValid()
        {
            return FrameRateIsValid() && LoopIsValid();
        }

        public override void FixWithDefaultValueIfInvalid()
        {
            if (!FrameRateIsValid())
            {
                FrameRate = DefaultFrameRate;
            }
            if (!LoopIsValid())
            {
                // Changes LoopCount on the current item instead of assigning a new Loop, so the
                // Loop setter and its notification are not used.
                Loop.LoopCount = DefaultLoopCount;
            }
        }

        private bool FrameRateIsValid()
        {
            // DefaultFrameRate is also the upper bound: 0 and 31 are both invalid and are reset to
            // 30.
            return FrameRate >= 1 && FrameRate <= DefaultFrameRate;
        }

        private bool LoopIsValid()
        {
            return ExporterDefines.ValidGifLoop.Contains(Loop.LoopCount);
        }
    }
}
