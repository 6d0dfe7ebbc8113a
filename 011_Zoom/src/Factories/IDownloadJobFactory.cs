/*
 * Builds a DownloadJob from a download information set and the listener passed with it.
 */
using Zoom.DataTypes;
using Zoom.Import;

namespace Zoom.Factories
{
    public interface IDownloadJobFactory
    {
        DownloadJob CreateDownloadJob(DownloadInformationSet downloadingInformationSet,
            IDownloadListener downloadListener);
    }
}
