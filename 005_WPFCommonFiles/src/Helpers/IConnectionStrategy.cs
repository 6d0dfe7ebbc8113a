/*
 * Declares a way to check connection availability, synchronously or asynchronously.
 */
using System.Threading.Tasks;

namespace WPFCommonFiles.Helpers
{
	public interface IConnectionStrategy
	{
		bool IsConnectionAvailable();
		Task<bool> IsConnectionAvailableAsync();
	}
}
