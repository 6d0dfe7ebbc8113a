// Stand-in for the WiX bootstrapper application API: arguments of an engine callback.
using System;
using System.Collections.Generic;
#if WIX_MBA_CORE
namespace WixToolset.Mba.Core
#else
namespace WixToolset.BootstrapperApplicationApi
#endif
{
    /// <summary>
    /// Raised when the engine meets an error; Result tells it how to go on.
    /// </summary>
    public class ErrorEventArgs : EventArgs
    {
        internal ErrorEventArgs(int errorCode, string errorMessage, int uiHint, IList<string> data)
        {
            ErrorCode = errorCode;
            ErrorMessage = errorMessage;
            UIHint = uiHint;
            Data = data;
        }

        public int ErrorCode { get; }
        public string ErrorMessage { get; }
        public int UIHint { get; }
        public IList<string> Data { get; }
        public Result Result { get; set; }
    }
}
