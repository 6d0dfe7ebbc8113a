/*
 * Runs a function in the background, raising Done with its result, StillWorkingUpdate while
 * running and Error with an exception.
 */
using System;
using ObsaDex.KeyValidation.Validation;

namespace ObsaDex.KeyValidation.SystemApis {
	public interface IBackgroundTask<T> where T : EventArgs {
		event EventHandler<T> Done;
		event EventHandler<EventArgs> StillWorkingUpdate;
		event EventHandler<ExceptionEventArgs> Error;

		void DoWorkWithStillWorkingUpdatesAndRetries(Func<T> methodToCall, int stillWorkingUpdateFrequencyInMilliseconds);
	}
}
