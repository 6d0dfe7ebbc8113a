using System.Threading.Tasks;

namespace WPFCommonFiles.Extensions
{
	public static class NonAwaitedTaskExtension
	{
		/// <summary>
		/// Calling this discards the task, so its exceptions are never observed by the caller.
		/// </summary>
		public static void NonAwaited(this Task task) 
		{
			// This method is an extension method on a Task object and doesn't do anything to that task.
			// It allows us to mark actions which we do not expect to wait for completion, around the app
			// as an easy way to keep track of these infrequent but important use cases.
		}
	}
}
