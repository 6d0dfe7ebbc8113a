using System;
using System.Threading;
using System.Threading.Tasks;
using ObsaDex.KeyValidation.Validation;

namespace ObsaDex.KeyValidation.SystemApis
{
	/// <summary>
	/// Runs a call off the caller's thread, raising StillWorkingUpdate each time the given period
	/// passes without an answer, retrying a call that throws, and ending with Done or Error.
	/// </summary>
	public class BackgroundTask<T> : IBackgroundTask<T> where T : EventArgs
	{
		private const int MAX_ATTEMPTS = 3;
		private const int RETRY_DELAY_IN_MILLISECONDS = 500;

		public event EventHandler<T> Done;
		public event EventHandler<EventArgs> StillWorkingUpdate;
		public event EventHandler<ExceptionEventArgs> Error;

		/// <summary>
		/// Returns at once; a period of -1 waits without StillWorkingUpdate events.
		/// </summary>
		public void DoWorkWithStillWorkingUpdatesAndRetries(Func<T> methodToCall, int stillWorkingUpdateFrequencyInMilliseconds)
		{
			Task.Run(() => DoWork(methodToCall, stillWorkingUpdateFrequencyInMilliseconds));
		}

		/// <summary>
		/// Only the exception of the last attempt is reported.
		/// </summary>
		private void DoWork(Func<T> methodToCall, int stillWorkingUpdateFrequencyInMilliseconds)
		{
			for (int attempt = 1; ; attempt++)
			{
				var task = Task.Run(methodToCall);
				try
				{
					while (!task.Wait(stillWorkingUpdateFrequencyInMilliseconds))
					{
						StillWorkingUpdate?.Invoke(this, EventArgs.Empty);
					}

					Done?.Invoke(this, task.Result);
					return;
				}
				catch (AggregateException exception)
				{
					if (attempt >= MAX_ATTEMPTS)
					{
						Error?.Invoke(this, new ExceptionEventArgs(exception.InnerException ?? exception));
						return;
					}
				}

				Thread.Sleep(RETRY_DELAY_IN_MILLISECONDS);
			}
		}
	}
}
