using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace ObsaDex.MobileConnect
{
	/// <summary>
	/// Copies HTTP content into a stream.
	/// </summary>
	public interface IStreamCopier
	{
		/// <summary>
		/// Copies the given content into the given stream.
		/// </summary>
		/// <param name="content">The content to copy.</param>
		/// <param name="stream">The stream to copy the content into.</param>
		Task CopyHttpContentToStreamAsync(HttpContent content, Stream stream);
	}
}
