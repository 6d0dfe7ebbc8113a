/*
 * Maps native error codes to fixed responses, each a message, help topic and button set, or an
 * empty response for code 0. The table is built once in the constructor, so resource text is read
 * at that point, and GetNativeErrorResponse returns the stored value.
 */
using System;
using System.Collections.Generic;
using InteropDependencies.ExternalWebAccess;
using WPFCommonFiles.DataTypes;
using WPFElementsRes.Properties;
using static WPFElementsRes.Properties.Resources;
using HelpTopics = InteropDependencies.ExternalWebAccess.HelpTopics;

namespace WPFCamtasia.ErrorHandling
{
    /// <summary>
    /// A default value has a null exception and a null message, which NativeErrorInterpreter treats
    /// as nothing to do and answers with true.
    /// </summary>
    public struct NativeErrorResponse
    {
        public Exception ExceptionToThrow { get; set; }

        public string Message { get; set; }

        public HelpTopics HelpTopic { get; set; }

        public DialogButtonTypes Buttons { get; set; }
    }

    public class NativeErrorResponseProvider : INativeErrorResponseProvider
    {
        private const int NoError = 0;
        private const int GenericUnsupportedMedia = 1;
        private const int AviUnsupportedCodec = 2;
        private const int Mpeg2Unsupported = 3;

        private readonly Dictionary<int, NativeErrorResponse> _nativeErrorResponses;

        public NativeErrorResponse GetNativeErrorResponse(int errorCode)
        {
            // Codes outside the table throw KeyNotFoundException from the dictionary indexer.
            return _nativeErrorResponses[errorCode];
        }

        public NativeErrorResponseProvider()
        {
            // Only the general unsupported-media entry has a topic other than the index, so only
            // it reaches the displayer's help overload. The MPEG-2 entry passes "{0}" as its first
            // format argument, which puts the placeholder back for the interpreter to fill later,
            // and the product name as its second.
            _nativeErrorResponses = new Dictionary<int, NativeErrorResponse>()
            {
                { NoError, new NativeErrorResponse()},
                { GenericUnsupportedMedia, new NativeErrorResponse()
                    {
                        Message = IDS_Import_Failed_General,
                        HelpTopic = HelpTopics.HELP_WIN_SUPPORTED_FORMATS,
                        Buttons = DialogButtonTypes.Ok,
                    }
                },
                {
                    AviUnsupportedCodec, new NativeErrorResponse()
                    {
                        Message = IDS_Import_Failed_Avi_NoCodec,
                        HelpTopic = HelpTopics.HELP_INDEX,
                        Buttons = DialogButtonTypes.Ok,
                    }
                },
                {
                    Mpeg2Unsupported, new NativeErrorResponse()
                    {
                        Message = string.Format(Resources.IDS_Import_Failed_MPEG2, "{0}", "Camtasia Editor"),
                        HelpTopic = HelpTopics.HELP_INDEX,
                        Buttons = DialogButtonTypes.Ok,
                    }
                },
            };
        }
    }
}
