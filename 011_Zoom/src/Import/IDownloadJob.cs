/*
 * One download of an information set, run through DownloadAsync and stoppable with Cancel.
 */
using System.Threading.Tasks;
using Zoom.DataTypes;

namespace Zoom.Import
{
    public interface IDownloadJob
    {
        DownloadInformationSet DownloadInformationSet { get; }

        Task DownloadAsync();

        void Cancel();
    }
}
