using System.Threading.Tasks;

namespace WPFCommonFiles.Interfaces {
	/// <summary>
	/// This class is responsible for handling all logic relevant to attempting to
	/// determine if we are connected to the internet.
	/// </summary>
	public interface IConnectionStrategy {
		/// <summary>
		/// This method is responsible for synchronously running the connection process.
		/// The Sync method is the logical equivalent of calling Task.Wait().
		/// </summary>
		bool IsConnectionAvailable();

		/// <summary>
		/// Start the authentication check on a background thread.
		/// </summary>
		Task<bool> IsConnectionAvailableAsync();
	}
}
