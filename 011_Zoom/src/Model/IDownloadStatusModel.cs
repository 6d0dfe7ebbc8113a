/*
 * Pairs of get and update methods for download status, keyed by recording file id or by group id,
 * with a change event for each key kind.
 */
using System;
using Zoom.DataTypes;
using Zoom.EventArgs;

namespace Zoom.Model
{
    public interface IDownloadStatusModel
    {
        event EventHandler<GroupDownloadStatusChangedEventArgs> GroupDownloadStatusChanged; 
        event EventHandler<RecordingFileDownloadStatusChangedEventArgs> RecordingFileDownloadStatusChanged; 

        /// <summary>
        /// The tuple parts are unnamed here; the getter below names them status, then percentage,
        /// and group entries carry no percentage.
        /// </summary>
        void UpdateRecordingFileDownloadStatus(string fileId, (DownloadStatus, int) e);
        (DownloadStatus downloadStatus, int downloadPercentage) GetRecordingFileDownloadStatus(string fileId);
        void UpdateGroupDownloadStatus(string groupId, DownloadStatus downloadStatus);
        DownloadStatus GetGroupDownloadStatus(string groupId);
    }
}
