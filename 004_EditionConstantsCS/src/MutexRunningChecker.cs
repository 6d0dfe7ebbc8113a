/*
 * Reports true when a named mutex already exists, and false on any failure to open it.
 */
namespace EditionConstantsCS;

public static class MutexRunningChecker
{
	public static bool IsRunning( string strMutex )
	{
		bool bRunning = false;

		try
		{
			System.Threading.Mutex mutex = System.Threading.Mutex.OpenExisting( strMutex );
			bRunning = true;
			mutex.Close();
		}
		catch
		{
		}

		return ( bRunning );
	}
}
