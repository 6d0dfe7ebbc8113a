/*
 * Builds asynchronous client pipe wrappers for a named pipe, with the "." server name passed
 * through NeverTranslate.
 */
using System.IO.Pipes;
using NeverTranslateNS;

namespace WPFSharedFiles.SingleInstance
{
	public class NamedPipeClientStreamFactory : INamedPipeClientStreamFactory
	{
		public INamedPipeClientStream CreateNamedPipeClientStream(string pipeName, PipeDirection pipeDirection)
		{
			return new NamedPipeClientStreamWrapper(NeverTranslateClass.NeverTranslate("."), pipeName, pipeDirection, PipeOptions.Asynchronous);
		}
	}
}
