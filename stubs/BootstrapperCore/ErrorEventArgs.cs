// Stand-in for the WiX v3 bootstrapper core: arguments of an engine callback.
using System;
using System.Collections.Generic;
namespace Microsoft.Tools.WindowsInstallerXml.Bootstrapper
{
    /// <summary>
    /// Raised when the engine meets an error; Result tells it how to go on.
    /// </summary>
    public class ErrorEventArgs : EventArgs
    {
        internal ErrorEventArgs(int errorCode, int uiHint, IList<string> data)
        {
            ErrorCode = errorCode;
            UIHint = uiHint;
            Data = data;
        }

        public int ErrorCode { get; }
        public int UIHint { get; }
        public IList<string> Data { get; }
        public Result Result { get; set; }
    }
}
