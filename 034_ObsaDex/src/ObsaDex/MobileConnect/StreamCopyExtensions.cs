/*
 * Copies one stream into another in chunks of at most chunkSize bytes, until the given length is
 * reached or the source ends.
 */
using System.IO;
using System.Threading.Tasks;

namespace ObsaDex.MobileConnect
{
	public static class StreamCopyExtensions
	{
		public const int DefaultChunkSize = 1000000;

		public static async Task CopyStreamAsync(
			this Stream sourceStream,
			Stream destinationStream,
			long sourceStreamLength,
			int chunkSize = DefaultChunkSize)
		{
			var totalBytesCopied = 0;
			while (totalBytesCopied < sourceStreamLength)
			{
				var chunkData = new byte[chunkSize];

				var bytesRead = await sourceStream.ReadAsync(chunkData, 0, chunkSize);
				// A zero-byte read means the source ended early, so the loop stops instead of
				// repeating forever.
				if (bytesRead == 0)
				{
					break;
				}
				await destinationStream.WriteAsync(chunkData, 0, bytesRead);
				totalBytesCopied += bytesRead;
			}
		}
	}
}
