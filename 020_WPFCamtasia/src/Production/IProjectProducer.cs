/*
 * Produces a project to an output file asynchronously, with optional integer progress reports and
 * cancellation; the task yields a bool.
 */
using System.Threading;
using System.Threading.Tasks;

namespace WPFCamtasia.Production
{
	public interface IProjectProducer
	{
		Task<bool> ProduceToFileAsync(
			string outputPath,
			string tscproj,
			IProductionOptions options,
			System.IProgress<int> progress = null,
			CancellationToken cancellationToken = default(CancellationToken));
	}
}
