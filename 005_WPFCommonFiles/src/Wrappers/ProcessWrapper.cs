/*
 * Implements the process wrapper by passing the start info straight to Process.Start and
 * discarding the returned Process.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace WPFCommonFiles.Wrappers
{
	[ExcludeFromCodeCoverage]
	public class ProcessWrapper : IProcessWrapper
	{
		public void Start(ProcessStartInfo processStartInfo)
		{
			Process.Start(processStartInfo);
		}
	}
}
