using System.Collections.Generic;

namespace Zoom.DataTypes
{
    /// <summary>
    /// The files of one recording group, downloaded together as one job.
    /// </summary>
    public class DownloadInformationSet
    {
        public string GroupId { get; set; }

        public string DisplayText { get; set; }

        public ImportType ImportType { get; set; }

        public List<DownloadInfomation> DownloadInformations { get; set; } = new List<DownloadInfomation>();
    }
}
