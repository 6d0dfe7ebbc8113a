/*
 * Copies an HTTP message body into a caller-supplied stream by awaiting HttpContent.CopyToAsync.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace ObsaDex.MobileConnect
{
	public class StreamCopier : IStreamCopier
	{
		public async Task CopyHttpContentToStreamAsync(HttpContent content, Stream stream)
		{
			await content.CopyToAsync(stream);
		}
	}
}
