/*
 * Abstractions for waiting on a task with a timeout and reading its result.
 */
namespace ObsaDex.KeyValidation.SystemApis {
	public interface ITaskApi {
		bool Wait(int timeout);
	}
	
	public interface ITaskApi<out T> {
		bool Wait(int timeout);
		T Result { get; }
	}
}
