/*
 * Carries a transcoding service error as an integer type, an integer code and a message. The
 * constructor sets all three, and they stay writable.
 */
using System;

namespace WPFCommonFiles.ProductionInterop
{
    public class TranscodingServiceErrorEventArgs : EventArgs
    {
        public TranscodingServiceErrorEventArgs(int errorType, int errorCode, string message)
        {
            ErrorType = errorType;
            ErrorCode = errorCode;
            Message = message;
        }

        public int ErrorType { get; set; }
        public int ErrorCode { get; set; }
        public string Message { get; set; }
    }
}
