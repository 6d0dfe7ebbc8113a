/*
 * Abstracts process launching behind an interface that takes ProcessStartInfo.
 */
using System.Diagnostics;

namespace WPFCommonFiles.Wrappers
{
	public interface IProcessWrapper
	{
		void Start(ProcessStartInfo processStartInfo);
	}
}
