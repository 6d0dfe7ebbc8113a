using System.Collections.Generic;

namespace InteropDependencies.ErrorHandling
{
    /// <summary>
    /// An error the engine reports: its code and the values to format into the message shown for it.
    /// </summary>
    public struct NativeErrorData
    {
        public NativeErrorData(int errorCode, List<string> messageFormatData)
        {
            ErrorCode = errorCode;
            MessageFormatData = messageFormatData;
        }

        public int ErrorCode { get; set; }

        public List<string> MessageFormatData { get; }
    }
}
