/*
 * Encoder choices for SetScreenEncoder; only H264CompressedViaMF carries a Display name, "H.264".
 */
using System.ComponentModel.DataAnnotations;

namespace WPFRecorderInteropTypes.DataTypes;

public enum ScreenEncoderMode
{
    TSC2 = 0,

    [Display(Name = "H.264")]
    H264CompressedViaMF = 1,
        
}
