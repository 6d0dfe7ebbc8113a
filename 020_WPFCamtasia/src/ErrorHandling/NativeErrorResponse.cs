using System.Runtime.Serialization;

namespace WPFCamtasia.ErrorHandling
{
    /// <summary>
    /// The configuration for how to handle a native error.
    /// </summary>
    [DataContract]
    public class NativeErrorResponse
    {
        /// <summary>
        /// The error code from native.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int Code { get; set; }

        /// <summary>
        /// The localization key for the message to display.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string LocalizationKey { get; set; }

        /// <summary>
        /// Path to a help file.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string HelpPath { get; set; }
    }
}
