/*
 * Abstraction over sleeping for a given number of milliseconds.
 */
namespace ObsaDex.KeyValidation.SystemApis
{
	public interface IThreadApi
	{
		void Sleep(int sleepTimeInMilliSeconds);
	}
}
