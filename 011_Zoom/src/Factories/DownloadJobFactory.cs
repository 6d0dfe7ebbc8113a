/*
 * Creates one DownloadJob per set. Each job gets its set and listener, plus the download API and
 * created-files service this factory received at construction, so all jobs share those two. This
 * constructor accepts nulls, but the job's constructor rejects them when a job is made.
 */
using Zoom.DataTypes;
using Zoom.Import;
using Zoom.ZoomAPI;

namespace Zoom.Factories
{
    public class DownloadJobFactory : IDownloadJobFactory
    {
        private readonly IDownloadAPI _downloadAPI;
        private readonly ICreatedFilesAndDirectories _createdFilesAndDirectories;

        public DownloadJobFactory(IDownloadAPI downloadAPI, ICreatedFilesAndDirectories createdFilesAndDirectories)
        {
            _downloadAPI = downloadAPI;
            _createdFilesAndDirectories = createdFilesAndDirectories;
        }

        public DownloadJob CreateDownloadJob(DownloadInformationSet downloadingInformationSet,
            IDownloadListener downloadListener)
        {
            return new DownloadJob(downloadingInformationSet, downloadListener, _downloadAPI, _createdFilesAndDirectories);
        }
    }
}
