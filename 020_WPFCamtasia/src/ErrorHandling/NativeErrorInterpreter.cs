/*
 * Turns a native error code into an action. It looks up the response, throws the response's
 * exception if one is set, otherwise shows the message through the displayer and returns its
 * result, and returns true when there is nothing to show.
 */
using System;
using InteropDependencies.ErrorHandling;
using InteropDependencies.ExternalWebAccess;
using WPFCommonFiles.DataTypes;

namespace WPFCamtasia.ErrorHandling
{
    public class NativeErrorInterpreter : INativeErrorInterpreter
    {
        private readonly INativeErrorResponseProvider _responseProvider;
        private readonly INativeErrorDisplayer _displayer;

        public NativeErrorInterpreter(INativeErrorResponseProvider responseProvider, INativeErrorDisplayer displayer)
        {
            _responseProvider = responseProvider ?? throw new ArgumentNullException("responseProvider");
            _displayer = displayer ?? throw new ArgumentNullException("displayer");
        }

        public bool InterpretNativeError(NativeErrorData errorData)
        {
            NativeErrorResponse response = _responseProvider.GetNativeErrorResponse(errorData.ErrorCode);

            if (response.ExceptionToThrow != null)
            {
                throw response.ExceptionToThrow;
            }

            if (!string.IsNullOrEmpty(response.Message))
            {
                // Format data fills the message's placeholders, such as a retained {0} that
                // receives a file name. With no data the message is shown unformatted.
                string message = errorData.MessageFormatData.Count > 0
                    ? string.Format(response.Message, errorData.MessageFormatData.ToArray())
                    : response.Message;

                return _displayer.DisplayError(message, response.Buttons, response.HelpTopic);
            }

            return true;
        }
    }
}
