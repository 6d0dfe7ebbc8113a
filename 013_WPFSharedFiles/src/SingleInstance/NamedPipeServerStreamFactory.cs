/*
 * Creates server-side pipe wrappers that allow one server instance at a time, use message mode and
 * asynchronous I/O, and limit access to the current Windows user.
 */
using System.IO.Pipes;
using System.Security.AccessControl;
using System.Security.Principal;

namespace WPFSharedFiles.SingleInstance
{
	public class NamedPipeServerStreamFactory : INamedPipeServerStreamFactory
	{
		private const int _namedPipeBufferSize = 10000;

		public INamedPipeServerStream CreateNamedPipeServerStream(string pipeName, PipeDirection pipeDirection)
		{
			// The arguments give a maximum of 1 server instance and 10000-byte input and output
			// buffers.
			return new NamedPipeServerStreamWrapper(
				pipeName,
				pipeDirection, 1, PipeTransmissionMode.Message, PipeOptions.Asynchronous,
				_namedPipeBufferSize,
				_namedPipeBufferSize,
				GetSecurity());
		}

		/// <summary>
		/// The new access list holds a single rule, which allows the current user's SID to read and
		/// write.
		/// </summary>
		private static PipeSecurity GetSecurity()
		{
			using var currentIdentity = WindowsIdentity.GetCurrent();
			var sidCurrentUser = currentIdentity.User;
			var pipeAccessRule = new PipeAccessRule(sidCurrentUser, PipeAccessRights.ReadWrite, AccessControlType.Allow);

			var pipeSecurity = new PipeSecurity();
			pipeSecurity.SetAccessRule(pipeAccessRule);

			return pipeSecurity;
		}
	}
}
