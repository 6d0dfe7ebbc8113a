using System;
namespace WPFCommonFiles
{
    /// <summary>
    /// Used to provide confiramtion feedback for a ifleNotification for the validity of a media
    /// file for import to the Request Change Listener service
    /// </summary>
    public class IsValidImportMediaEventArgs : EventArgs
    {
        /// <summary>
        /// Media file that needs a a validity check for import
        /// </summary>
        public string MediaFile { get; set; }

        /// <summary>
        /// The result of the validity check
        /// </summary>
        public bool Result { get; set; }
    }

}
