/*
 * Immutable event data that pairs a group id with its download status. Both values are fixed at
 * construction.
 */
using Zoom.DataTypes;

namespace Zoom.EventArgs
{
    public class GroupDownloadStatusChangedEventArgs : System.EventArgs
    {
        public GroupDownloadStatusChangedEventArgs(string groupId, DownloadStatus downloadStatus)
        {
            GroupId = groupId;
            DownloadStatus = downloadStatus;
        }

        public string GroupId { get; }

        public DownloadStatus DownloadStatus { get; }
    }
}
