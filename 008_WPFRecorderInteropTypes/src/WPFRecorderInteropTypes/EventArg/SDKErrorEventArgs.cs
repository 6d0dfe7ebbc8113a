/*
 * Payload for the gate's SDKErrorRaised event: which SDK reported the error and its integer code.
 */
using System;

namespace WPFRecorderInteropTypes.EventArg
{
    public class SDKErrorEventArgs : EventArgs
    {
        public DataTypes.SDKType SDK { get; set; }
        public int ErrorCode { get; set; }
    }
}
