/*
 * Shows the batch dialog, exports a single batch item per call with cancellation support, and
 * exposes the batch window.
 */
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using ObsaDex.Luma;

namespace WPFCommonFiles.Batch
{
    public interface IBatchExporterService
    {
        void ShowBatchDialog();
        Task<ExportStatus> ExportBatchItemAsync(BatchItemViewModel batchItem, CancellationToken cancellationToken);
        Window BatchWindow { get; }
    }
}
