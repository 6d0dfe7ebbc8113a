/*
 * Names of mutexes in the session-local namespace, for checks such as
 * MutexRunningChecker.IsRunning.
 */
namespace EditionConstantsCS;
public static class ProductSingleInstanceMutexes
{
	public static readonly string WPFRECORDER_INSTANCE_MUTEX = @"Local\Camtasia Recorder";
	public static readonly string EDITOR_INSTANCE_MUTEX = @"Local\Camtasia";
}
